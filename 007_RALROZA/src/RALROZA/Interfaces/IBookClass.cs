/*
 * Represents a loaded book. Its content, meta content, user content, meta user content and
 * community parts are each filled by a Load method that takes a key, a path and a log manager.
 * LoadUserContent also takes already-loaded content and meta content, so those are loaded before
 * it. DisposeBook and DisposeUserContentOfBook release parts of the book, alongside a Disposing
 * event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RALROZA.Common;
using RALROZA.Model.Interfaces.Community;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Search.Interfaces;

namespace RALROZA.Interfaces
{
    public interface IBookClass
    {
        int VersionId { get; }

        IContent Content { get; }
        IMetaContent MetaContent { get; }
        IUserContent UserContent { get; }
        IMetaUserContent MetaUserContent { get; }
        ISearchResultsManager SearchResultsManager { get; set; }
        ICommunity Community { get; }
        bool UserAwareOfSyncFailure { get; set; }

        void LoadContent(string iebKey, string contentPath, ILogManager logManager, int versionId);
        void LoadUserContent(string iebKey, string userContentPath, ILogManager logManager, string communityPath, string communityKey, IContent content, IMetaContent metaContent, int versionId);
        void LoadMetaUserContent(string iebKey, string userContentPath, ILogManager logManager);
        void LoadMetaContent(string iebKey, string contentPath, ILogManager logManager, bool loadAll = true);
        event EventHandler Disposing;

        void DisposeBook();
        void DisposeUserContentOfBook();

        /// <summary>
        /// Pairing the task with its cancellation source lets a caller cancel the running search
        /// through the same tuple.
        /// </summary>
        Tuple<Task, CancellationTokenSource> ActiveSearch { get; set; }
    }
}
