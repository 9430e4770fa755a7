/*
 * Holds the stores of one opened book version and manages their lifetime. Each Load method creates
 * or assigns stores. LoadMetaUserContent passes in the current MetaContent, so LoadMetaContent or
 * LoadUserContent must run first for it to receive a non-null one. DisposeBook raises Disposing
 * before anything is released, then disposes the user-side stores, then the content stores,
 * setting each to null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Community;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Search.Interfaces;

namespace RALROZA.Model.sqlitenet.Book
{
    /// <summary>
    /// One opened version of a book: its stores, each opened from its keyed SQLite file.
    /// </summary>
    public class BookClass : IBookClass
    {
        public BookClass(int versionId)
        {
            VersionId = versionId;
        }

        public int VersionId { get; private set; }

        public IContent Content { get; private set; }
        public IMetaContent MetaContent { get; private set; }
        public IUserContent UserContent { get; private set; }
        public IMetaUserContent MetaUserContent { get; private set; }
        public ISearchResultsManager SearchResultsManager { get; set; }
        public ICommunity Community { get; private set; }
        public bool UserAwareOfSyncFailure { get; set; }
        public Tuple<Task, CancellationTokenSource> ActiveSearch { get; set; }

        public event EventHandler Disposing;

        /// <summary>
        /// This also overwrites VersionId, so the id given to the constructor is replaced by
        /// whichever load ran last.
        /// </summary>
        public void LoadContent(string iebKey, string contentPath, ILogManager logManager, int versionId)
        {
            VersionId = versionId;
            Content = new sqlitenet.Content.Content(iebKey, contentPath, logManager);
        }

        public void LoadMetaContent(string iebKey, string contentPath, ILogManager logManager, bool loadAll = true)
        {
            MetaContent = new sqlitenet.MetaContent.MetaContent(iebKey, contentPath, logManager, loadAll);
        }

        /// <summary>
        /// The content and metaContent given by the caller are reused here, not opened. Since this
        /// instance then holds them, DisposeBook will dispose them as well. The community store is
        /// opened with its own key and path instead of iebKey.
        /// </summary>
        public void LoadUserContent(string iebKey, string userContentPath, ILogManager logManager, string communityPath, string communityKey, IContent content, IMetaContent metaContent, int versionId)
        {
            VersionId = versionId;
            Content = content;
            MetaContent = metaContent;
            UserContent = new sqlitenet.UserContent.UserContent(iebKey, userContentPath, logManager);
            Community = new sqlitenet.Community.Community(communityKey, communityPath, logManager);
        }

        public void LoadMetaUserContent(string iebKey, string userContentPath, ILogManager logManager)
        {
            MetaUserContent = new sqlitenet.MetaUserContent.MetaUserContent(iebKey, userContentPath, logManager, MetaContent);
        }

        public void DisposeBook()
        {
            Disposing?.Invoke(this, EventArgs.Empty);
            DisposeUserContentOfBook();
            Content?.Dispose();
            MetaContent?.Dispose();
            // Nulling the stores after disposal lets a later Load start fresh. It also makes a
            // repeated DisposeBook skip them through the null-conditional calls instead of
            // disposing them again.
            Content = null;
            MetaContent = null;
        }

        public void DisposeUserContentOfBook()
        {
            UserContent?.Dispose();
            MetaUserContent?.Dispose();
            Community?.Dispose();
            UserContent = null;
            MetaUserContent = null;
            Community = null;
        }
    }
}
