/*
 * Declares operations on community data: user form submissions and their attachments, bookkeeping
 * for failed and unuploaded items, community configuration values, term and document lookups for
 * submissions, and global notes per version. Most members are synchronous. Only SaveSubmissions
 * returns a Task, and it reports through an IProgress of the download state. Several lookups
 * return extra results through out parameters instead of a composite type. GetConnection exposes a
 * repository connection, and Close and Dispose are ordinary methods.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Communication;
using Interfaces.Model.Community;

namespace RALROZA.Model.Interfaces.Community
{
    public interface ICommunity
    {
        global::Common.SqlLite.IRepositoryConnection GetConnection();
        void Close();
        void SetMetaContent(IMetaContent metaContent);
        /// <summary>
        /// The interface does not extend IDisposable, so a using statement on an ICommunity
        /// variable will not compile. Callers must call Dispose themselves.
        /// </summary>
        void Dispose();
        IUserFormSubmissionViewModel GetUserFormSubmission(long id);
        /// <summary>
        /// Get-only, but the Dictionary it returns is mutable, so any holder of the reference can
        /// change its entries.
        /// </summary>
        Dictionary<int, int> AllLastDocPositions { get; }
        /// <summary>
        /// Besides the returned submissions, this fills three out dictionaries keyed by Guid:
        /// submission to title list, to definition, and to version. Each must be assigned before
        /// the method returns.
        /// </summary>
        IEnumerable<IUserFormSubmission> GetUnuploadedSubmissions(out Dictionary<Guid, List<Guid>> submissionToTitles, out Dictionary<Guid, Guid> userFormDefinitionRef, out Dictionary<Guid, Guid> submissionToVersionRef, Guid titleRef);
        void SaveFailedSubmission(IUserFormSubmission sub, IEnumerable<IUserFormSubmissionAttachment> attachments, Guid userFormDefinitionRef, Guid versionRef);
        void SaveFailedAttachments(IUserFormSubmission sub, IEnumerable<IUserFormSubmissionAttachment> attachments);
        void PurgeUnuploadedAttachments(Guid userFormSubmissionRef);
        void PurgeUnuploadedSubmissions();
        Dictionary<Guid,List<IUserFormSubmissionAttachment>> GetUnuploadedAttachments();
        DateTime GetLastCommunitySync();
        /// <summary>
        /// Returns a Task, so callers must await it before relying on the saved data. It takes a
        /// download state and an IProgress that carries that state type.
        /// </summary>
        Task SaveSubmissions(IEnumerable<IUserFormSubmission> respSubmissions, IEnumerable<IUserFormDefinition> definitions, List<ISubmissionDefinitionPair> submissionDefinitionPairs, IDownloadStateInfoLocal download, IProgress<IDownloadStateInfoLocal> progress);
        void SaveAttachments(IEnumerable<IUserFormSubmissionAttachment> attachments, Guid userFormSubmissionRef);
        Dictionary<Guid,string> GetAttachmentNames(Guid submissionRef);
        void UpdateCommunityConfig(CommunityConfigKey key, string value);
        IEnumerable<IUserFormSubmissionViewModel> GetAllSubmissions();
        IEnumerable<IUserFormSubmissionAttachment> GetAttachments(Guid userFormSubmissionRef);
        void RemoveRejects(IEnumerable<IUserFormSubmission> respRejections);
        IUserFormSubmissionAttachment GetAttachment(Guid attachmentRef);
        IUserFormDefinition GetActiveUserFormDefinition(int formType);
        IUserFormSubmissionViewModel GetNextCriticalUserFormSubmission(Guid userFormSubmissionRef);
        bool IsAnyFirstAttachmentDownloadDoneForTitle();
        bool IsFirstAttachmentDownloadDone(Guid submissionRef);
        void AddFirstAttachmentDownloadDone(Guid submissionRef);
        IEnumerable<IIntValuePair> ResolveCommunityTermTermList(List<IQueryToken> term);
        IEnumerable<ISubmissionToDoc> ResolveDocSubmissionRelationships();
        IEnumerable<ITermToDoc> GetAllSubmissionOccurrences(IEnumerable<int> TermIds);
        /// <summary>
        /// Takes two int sequences plus a HashSet&lt;int&gt; tocFilter; HashSet gives constant-time
        /// membership checks for the filter.
        /// </summary>
        IEnumerable<IMetaSubmission> GetAllSubmissionDocOccurrences(IEnumerable<int> fielding1, IEnumerable<int> fielding2, HashSet<int> tocFilter);
        IEnumerable<IIntValuePair> ResolveSubmissionTermList(IList<IQueryToken> term);
        HashSet<int> GetTermsForSubmission(int submissionType);
        /// <summary>
        /// versionId is nullable, so a call can leave it unset; defaultValue is passed alongside
        /// the key.
        /// </summary>
        ICommunityConfig GetCommunityConfig(CommunityConfigKey key, string defaultValue, int? versionId);
        void HandleGlobalNotesForVersion(IGetGlobalNotesForVersionResponse getGlobalNotesForVersion, int localVersionId, List<int> list);
        /// <summary>
        /// Both results come back through out parameters, and both must be assigned on every
        /// return.
        /// </summary>
        void GetLocalGlobalNotes(int versionId, out IEnumerable<IGlobalNote> globalNotes, out IEnumerable<IGlobalNoteRange> globalNoteRanges);
        IEnumerable<IRelationalGlobalNoteRange> GetGlobalNoteRangesForHeader(int versionId, int headerId, bool canManageContentReview);
        IEnumerable<long> GlobalNotesForDoc(int headId);
        IEnumerable<IContentGlobalNote> CreateContentGlobalNotes(IEnumerable<KeyValuePair<long, bool>> result);
    }
}
