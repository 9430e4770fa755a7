/*
 * Opens a book's keyed community file, creates its five tables when missing, and answers search
 * queries over form submissions. Term text is resolved to Term ids through a LIKE pattern, and
 * occurrences come from SubmissionTerm ordered by submission and position. Whole submissions come
 * from MetaSubmission through SubmissionsOfTypes, which filters them by form type, decodes them
 * and sorts them. Form types themselves act as searchable terms and are matched by their enum
 * names. The connection stays open until Close or Dispose, and the upload, attachment, config and
 * global note members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SQLite;

using Common.Communication;
using Interfaces.Model.Community;
using RALROZA.Common;
using RALROZA.Model.Interfaces.Community;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Model.sqlitenet.Community
{
    /// <summary>
    /// The community rows of a book, in its keyed community file: form definitions and
    /// submissions, each submission's text as term ids (MetaSubmission) and its term occurrences
    /// (SubmissionTerm, Term). A submission stands in place of a header in search hits.
    /// </summary>
    public class Community : ICommunity
    {
        private readonly SQLiteConnection connection;

        public Community(string communityKey, string communityPath, ILogManager logManager)
        {
            // The file is opened under communityKey, and CreateTable then creates any table not
            // yet present while leaving existing ones and their rows alone, so a new file is
            // usable at once.
            connection = SqliteKey.Open(communityPath, communityKey);
            connection.CreateTable<UserFormDefinition>();
            connection.CreateTable<UserFormSubmission>();
            connection.CreateTable<MetaSubmission>();
            connection.CreateTable<SubmissionTerm>();
            connection.CreateTable<Term>();
        }

        /// <summary>
        /// The submissions made against forms of the given types (null: any).
        /// </summary>
        private List<MetaSubmission> SubmissionsOfTypes(IEnumerable<int> formTypes)
        {
            // Every MetaSubmission row is read into memory and filtered there.
            var submissions = connection.Table<MetaSubmission>().ToList();
            // Null means no type filter, whereas an empty sequence gives an empty definition set
            // and therefore no submissions at all.
            if (formTypes != null)
            {
                var types = new HashSet<int>(formTypes);
                // Example: formTypes {2}, with definitions TableId 5 (FormType 2) and TableId 6
                // (FormType 3), gives {5}, so only submissions whose UserFormDefinitionId is 5
                // remain.
                var definitions = new HashSet<int>(connection.Table<UserFormDefinition>().ToList().Where(X => types.Contains(X.FormType)).Select(X => (int)X.TableId));
                submissions = submissions.Where(X => definitions.Contains(X.UserFormDefinitionId)).ToList();
            }
            // Decode is called on each kept submission before it is returned, and the search
            // members below read Content only after this.
            submissions.ForEach(X => X.Decode());
            // Sorted ascending by SubmissionId, the same leading order GetAllSubmissionOccurrences
            // uses.
            return submissions.OrderBy(X => X.SubmissionId).ToList();
        }

        public global::Common.SqlLite.IRepositoryConnection GetConnection()
        {
            // Raw repository access is not offered; this and the sync, attachment, config and note
            // members throw NotSupportedException.
            throw new NotSupportedException();
        }

        public void Close()
        {
            connection.Close();
        }

        public void SetMetaContent(IMetaContent metaContent)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            // Dispose is just Close, so a using block around Community closes the file.
            Close();
        }

        public IUserFormSubmissionViewModel GetUserFormSubmission(long id)
        {
            // Matches the row by TableId and returns null when none exists.
            return connection.Query<UserFormSubmissionViewModel>("SELECT * FROM UserFormSubmission WHERE TableId = ?", id).FirstOrDefault();
        }

        public Dictionary<int, int> AllLastDocPositions
        {
            get { throw new NotSupportedException(); }
        }

        public IEnumerable<IUserFormSubmission> GetUnuploadedSubmissions(out Dictionary<Guid, List<Guid>> submissionToTitles, out Dictionary<Guid, Guid> userFormDefinitionRef, out Dictionary<Guid, Guid> submissionToVersionRef, Guid titleRef)
        {
            throw new NotSupportedException();
        }

        public void SaveFailedSubmission(IUserFormSubmission sub, IEnumerable<IUserFormSubmissionAttachment> attachments, Guid userFormDefinitionRef, Guid versionRef)
        {
            throw new NotSupportedException();
        }

        public void SaveFailedAttachments(IUserFormSubmission sub, IEnumerable<IUserFormSubmissionAttachment> attachments)
        {
            throw new NotSupportedException();
        }

        public void PurgeUnuploadedAttachments(Guid userFormSubmissionRef)
        {
            throw new NotSupportedException();
        }

        public void PurgeUnuploadedSubmissions()
        {
            throw new NotSupportedException();
        }

        public Dictionary<Guid,List<IUserFormSubmissionAttachment>> GetUnuploadedAttachments()
        {
            throw new NotSupportedException();
        }

        public DateTime GetLastCommunitySync()
        {
            throw new NotSupportedException();
        }

        public Task SaveSubmissions(IEnumerable<IUserFormSubmission> respSubmissions, IEnumerable<IUserFormDefinition> definitions, List<ISubmissionDefinitionPair> submissionDefinitionPairs, IDownloadStateInfoLocal download, IProgress<IDownloadStateInfoLocal> progress)
        {
            throw new NotSupportedException();
        }

        public void SaveAttachments(IEnumerable<IUserFormSubmissionAttachment> attachments, Guid userFormSubmissionRef)
        {
            throw new NotSupportedException();
        }

        public Dictionary<Guid,string> GetAttachmentNames(Guid submissionRef)
        {
            throw new NotSupportedException();
        }

        public void UpdateCommunityConfig(CommunityConfigKey key, string value)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IUserFormSubmissionViewModel> GetAllSubmissions()
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IUserFormSubmissionAttachment> GetAttachments(Guid userFormSubmissionRef)
        {
            throw new NotSupportedException();
        }

        public void RemoveRejects(IEnumerable<IUserFormSubmission> respRejections)
        {
            throw new NotSupportedException();
        }

        public IUserFormSubmissionAttachment GetAttachment(Guid attachmentRef)
        {
            throw new NotSupportedException();
        }

        public IUserFormDefinition GetActiveUserFormDefinition(int formType)
        {
            throw new NotSupportedException();
        }

        public IUserFormSubmissionViewModel GetNextCriticalUserFormSubmission(Guid userFormSubmissionRef)
        {
            throw new NotSupportedException();
        }

        public bool IsAnyFirstAttachmentDownloadDoneForTitle()
        {
            throw new NotSupportedException();
        }

        public bool IsFirstAttachmentDownloadDone(Guid submissionRef)
        {
            throw new NotSupportedException();
        }

        public void AddFirstAttachmentDownloadDone(Guid submissionRef)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IIntValuePair> ResolveCommunityTermTermList(List<IQueryToken> term)
        {
            // The clause that follows Value and the argument built by ToLike both come from
            // QueryTokenPattern, so the two have to stay consistent with each other.
            return connection.Query<Term>("SELECT * FROM Term WHERE Value" + QueryTokenPattern.LikeClause, QueryTokenPattern.ToLike(term));
        }

        public IEnumerable<ISubmissionToDoc> ResolveDocSubmissionRelationships()
        {
            // Returns every submission of any form type, decoded and sorted by SubmissionId.
            return SubmissionsOfTypes(null);
        }

        public IEnumerable<ITermToDoc> GetAllSubmissionOccurrences(IEnumerable<int> TermIds)
        {
            // TermIds is enumerated once, into terms, before the query uses it.
            var terms = TermIds.ToList();
            // Matching rows are fetched first and then ordered in memory by SubmissionId and then
            // Position, so the occurrences of one submission come together in Position order.
            return connection.Table<SubmissionTerm>().Where(X => terms.Contains(X.TermId)).ToList()
                .OrderBy(X => X.SubmissionId).ThenBy(X => X.Position).ToList();
        }

        public IEnumerable<IMetaSubmission> GetAllSubmissionDocOccurrences(IEnumerable<int> fielding1, IEnumerable<int> fielding2, HashSet<int> tocFilter)
        {
            // fielding2 holds term ids and becomes a set for membership tests; null leaves terms
            // unfiltered.
            var terms = fielding2 == null ? null : new HashSet<int>(fielding2);
            // A submission is kept when tocFilter is null or lists its SubmissionId, and terms is
            // null or its Content holds at least one of them. Example: terms {10, 11}, a
            // submission with Content [3, 11] and SubmissionId 4, and tocFilter {4, 9} keep it,
            // while tocFilter {9} drops it. fielding1 is the form type filter handed to
            // SubmissionsOfTypes.
            return SubmissionsOfTypes(fielding1).Where(X => (tocFilter == null || tocFilter.Contains(X.SubmissionId)) && (terms == null || X.Content.Any(terms.Contains))).ToList();
        }

        public IEnumerable<IIntValuePair> ResolveSubmissionTermList(IList<IQueryToken> term)
        {
            // Submission kinds are the form types, matched by name.
            var pattern = QueryTokenPattern.ToLike(term);
            // Each FormType value is tested separately: SQLite evaluates the pattern against the
            // enum name in a SELECT with no table, and a result of 1 means a match. Matching
            // therefore follows the same LIKE clause as the Term lookup, and each hit becomes a
            // Term whose Id is the enum's number and whose Value is its name.
            return Enum.GetValues(typeof(FormType)).Cast<FormType>()
                .Where(X => connection.ExecuteScalar<int>("SELECT ?" + QueryTokenPattern.LikeClause, X.ToString(), pattern) == 1)
                .Select(X => new Term { Id = (int)X, Value = X.ToString() }).ToList();
        }

        public HashSet<int> GetTermsForSubmission(int submissionType)
        {
            // Gathers the distinct term ids of all submissions made against forms of the one given
            // type; if there are no such submissions, the set is empty.
            return new HashSet<int>(SubmissionsOfTypes(new[] { submissionType }).SelectMany(X => X.Content));
        }

        public ICommunityConfig GetCommunityConfig(CommunityConfigKey key, string defaultValue, int? versionId)
        {
            throw new NotSupportedException();
        }

        public void HandleGlobalNotesForVersion(IGetGlobalNotesForVersionResponse getGlobalNotesForVersion, int localVersionId, List<int> list)
        {
            throw new NotSupportedException();
        }

        public void GetLocalGlobalNotes(int versionId, out IEnumerable<IGlobalNote> globalNotes, out IEnumerable<IGlobalNoteRange> globalNoteRanges)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRelationalGlobalNoteRange> GetGlobalNoteRangesForHeader(int versionId, int headerId, bool canManageContentReview)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<long> GlobalNotesForDoc(int headId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IContentGlobalNote> CreateContentGlobalNotes(IEnumerable<KeyValuePair<long, bool>> result)
        {
            throw new NotSupportedException();
        }
    }
}
