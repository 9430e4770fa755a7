/*
 * Reads one book's structure index from its keyed content database: the header tree, the spine
 * that orders headers for reading, per-position term occurrences, fields and field ranges. The
 * constructor makes sure the tables exist, then loads the spine into two in-memory maps and,
 * unless loadAll is false, the last term position of every header. Calls that read those caches do
 * not see rows written after construction. Header lookups pass through WithSpine so the returned
 * headers carry their spine id. Occurrence queries come back sorted by header, then position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Search.Implementation;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Model.sqlitenet.MetaContent
{
    /// <summary>
    /// The structure index of a book, read from its keyed content file: headers (Parent 0 is the
    /// top level), spine, term positions, fields and field ranges.
    /// </summary>
    public class MetaContent : IMetaContent
    {
        /// <summary>
        /// Opened in the constructor and shared by every query until Close.
        /// </summary>
        private readonly SQLiteConnection connection;

        public MetaContent(string iebKey, string contentPath, ILogManager logManager, bool loadAll = true)
        {
            connection = SqliteKey.Open(contentPath, iebKey);
            // The tables are created before LoadSpine and LoadLastPositions run, so those queries
            // find their tables even in a file that lacks them.
            connection.CreateTable<Header>();
            connection.CreateTable<Spine>();
            connection.CreateTable<Term>();
            connection.CreateTable<Field>();
            connection.CreateTable<TermToDoc>();
            connection.CreateTable<TermToTitle>();
            connection.CreateTable<FieldToTerm>();
            connection.CreateTable<FieldRangeToDoc>();
            connection.CreateTable<AggTerm>();
            connection.CreateTable<MetaDocument>();
            connection.CreateTable<ResourceMeta>();
            LoadSpine();
            // When loadAll is false the map stays empty, and GetLastPositionWithinDocs then
            // returns no entry for any document.
            AllLastDocPositions = loadAll ? LoadLastPositions() : new Dictionary<int, int>();
        }

        private void LoadSpine()
        {
            SpineToHeader = new Dictionary<int, int>();
            HeaderToSpine = new Dictionary<int, int>();
            // A header listed under two spine rows keeps only the later row's spine id in
            // HeaderToSpine, while SpineToHeader keeps both rows. Example: spines 3→12 and 5→12,
            // read in that order, give HeaderToSpine[12] = 5.
            foreach (var spine in connection.Table<Spine>())
            {
                SpineToHeader[spine.Id] = spine.Document;
                HeaderToSpine[spine.Document] = spine.Id;
            }
        }

        private Dictionary<int, int> LoadLastPositions()
        {
            // Only HeadId and Position are filled on each TermToDoc. GROUP BY yields one row per
            // header, so ToDictionary never meets a duplicate key. Example: a header with
            // positions 0 to 41 maps to 41.
            return connection.Query<TermToDoc>("SELECT HeadId, MAX(Position) AS Position FROM TermToDoc GROUP BY HeadId")
                .ToDictionary(X => X.HeadId, X => X.Position);
        }

        public Dictionary<int, int> AllLastDocPositions { get; set; }
        public Dictionary<int, int> SpineToHeader { get; set; }
        public Dictionary<int, int> HeaderToSpine { get; set; }

        public int MaxSpineId
        {
            // The empty check returns 0, because Max on an empty key set would throw.
            get { return SpineToHeader.Count == 0 ? 0 : SpineToHeader.Keys.Max(); }
        }

        public int MinSpineId
        {
            get { return SpineToHeader.Count == 0 ? 0 : SpineToHeader.Keys.Min(); }
        }

        public IEnumerable<int> GetDocumentRange(int startingSpine, int endingSpine)
        {
            // Both bounds are inclusive, and the result lists header ids in spine order. Example:
            // spines 1→10, 2→12 and 3→15 with the range 2..3 give [12, 15]. A start above the end
            // gives an empty list.
            return SpineToHeader.Where(X => X.Key >= startingSpine && X.Key <= endingSpine).OrderBy(X => X.Key).Select(X => X.Value).ToList();
        }

        public IEnumerable<int> GetSpinelessHeadersForOwners(IEnumerable<int> ownersHeadId)
        {
            var result = new HashSet<int>();
            var owners = ownersHeadId.ToList();
            // Walks down the header tree one level per pass, starting from the owners' children. A
            // child that has a spine entry is neither returned nor descended into. result.Add
            // rejects any header already seen, which also ends the loop if parents form a cycle.
            while (owners.Count > 0)
            {
                var children = connection.Table<Header>().Where(X => owners.Contains(X.Parent)).Select(X => X.Id)
                    .Where(X => !HeaderToSpine.ContainsKey(X) && result.Add(X)).ToList();
                owners = children;
            }
            return result;
        }

        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            connection.Close();
        }

        public IResourceMeta GetResource(int resourceId)
        {
            throw new NotSupportedException();
        }

        public IResourceMeta GetResourceByTitle(string resourceName)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IResourceMeta> GetResourcesByType(ResourceType resourceType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds a TermId 0 occurrence at each note's anchor, so the notes are walked together with
        /// the term occurrences, grouped by header.
        /// </summary>
        public IEnumerable<ITermToDoc> FinalizeAllTermOccurencesForNotes(IEnumerable<IMetaNote> metaNotes, IEnumerable<ITermToDoc> allTermOccurrences)
        {
            // OrderBy and ThenBy are stable, so at an equal header and position the original
            // occurrence stays ahead of the note marker concatenated after it.
            return allTermOccurrences
                .Concat(metaNotes.Select(X => new TermToDoc { HeadId = X.DocumentId, TermId = 0, Position = X.AnchorTerm }))
                .OrderBy(X => X.HeadId).ThenBy(X => X.Position).ToList();
        }

        public ITermToDoc GetTermAtPositionInDoc(int headId, int termIndex)
        {
            throw new NotSupportedException();
        }

        public Dictionary<int, int> GetLastPositionWithinDocs(IEnumerable<int> withinDocIds)
        {
            var result = new Dictionary<int, int>();
            // Documents without an entry are left out rather than mapped to 0, so callers must
            // check for a missing key.
            foreach (var docId in withinDocIds)
                if (AllLastDocPositions.TryGetValue(docId, out var last))
                    result[docId] = last;
            return result;
        }

        public ITermToDoc GetLastTermToDocOfDoc(int headId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ITermToDoc> GetAllDocOccurences(IEnumerable<int> TermIds)
        {
            var terms = TermIds.ToList();
            // Contains on the list becomes an IN filter in the query. Sorting by header, then
            // position gives callers one ordered walk per document.
            return connection.Table<TermToDoc>().Where(X => terms.Contains(X.TermId))
                .OrderBy(X => X.HeadId).ThenBy(X => X.Position).ToList();
        }

        public global::Common.SqlLite.IRepositoryConnection GetConnection()
        {
            throw new NotSupportedException();
        }

        public HashSet<int> GetDocumentsForTerm(IEnumerable<int> termIds)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<int> GetTermsForDocument(int headId)
        {
            throw new NotSupportedException();
        }

        public IMetaDocument GetMetaDocument(int headId)
        {
            return connection.Find<MetaDocument>(headId);
        }

        public IEnumerable<ITermToDoc> GetAllOccurencesForHead(int headId, IEnumerable<int> TermIds)
        {
            // Runs the same sorted query with a one-element document filter.
            return GetAllDocOccurencesWithin(TermIds, new[] { headId });
        }

        public IEnumerable<ITermToDoc> GetAllDocOccurencesWithin(IEnumerable<int> TermIds, IEnumerable<int> DocIds)
        {
            var terms = TermIds.ToList();
            var docs = DocIds.ToList();
            return connection.Table<TermToDoc>().Where(X => terms.Contains(X.TermId) && docs.Contains(X.HeadId))
                .OrderBy(X => X.HeadId).ThenBy(X => X.Position).ToList();
        }

        public IEnumerable<ITermToDoc> GetAllDocOccurencesWithinIndexed(IEnumerable<int> TermIds, IEnumerable<int> headId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The ranges of the given fields, by header; each range's ItemId is its row id.
        /// </summary>
        public Dictionary<int, List<IHitConnectorRange>> GetRelatedHighlights(HashSet<int> fieldIds)
        {
            var fields = fieldIds.ToList();
            // Because of the ToList before GroupBy, the grouping and sorting run in memory.
            // Headers with no range of the given fields have no key in the result.
            return connection.Table<FieldRangeToDoc>().Where(X => fields.Contains(X.FieldId)).ToList()
                .GroupBy(X => X.DocId)
                .ToDictionary(X => X.Key, X => X.OrderBy(R => R.Start)
                    .Select(R => (IHitConnectorRange)new HitConnectorRange(R.Id, R.Start, R.End)).ToList());
        }

        public IEnumerable<int> GetAllDocsForTermWithin(IEnumerable<int> terms, IEnumerable<int> filter)
        {
            // Returns the header ids, limited to filter, that hold at least one of the terms.
            return GetAllDocOccurencesWithin(terms, filter).Select(X => X.HeadId).Distinct().ToList();
        }

        public HashSet<int> GetTitlesForTerm(int termId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ITermToDoc> GetTermToDocForTerms(IEnumerable<int> termIds)
        {
            return GetAllDocOccurences(termIds);
        }

        public IEnumerable<IIntValuePair> GetTerms(IEnumerable<int> termIds)
        {
            throw new NotSupportedException();
        }

        public HashSet<int> GetTermsForField(HashSet<int> fieldIds)
        {
            var fields = fieldIds.ToList();
            var result = new HashSet<int>();
            // Unions each field's stored term set. Field ids with no row add nothing, and an empty
            // input gives an empty set.
            foreach (var fieldToTerm in connection.Table<FieldToTerm>().Where(X => fields.Contains(X.Id)))
                result.UnionWith(fieldToTerm.TermIds);
            return result;
        }

        public IEnumerable<IIntValuePair> ResolveTermTermList(IList<IQueryToken> term)
        {
            // Runs the same Term pattern query as Content.MatchTerms, with the LIKE values bound
            // as arguments.
            return connection.Query<Term>("SELECT * FROM Term WHERE Value" + QueryTokenPattern.LikeClause, QueryTokenPattern.ToLike(term));
        }

        public IEnumerable<IIntValuePair> ResolveFieldTermList(IList<IQueryToken> term)
        {
            // A field row has the same Id and Value columns, so it reads as an id/name pair.
            return connection.Query<Term>("SELECT * FROM Field WHERE Value" + QueryTokenPattern.LikeClause, QueryTokenPattern.ToLike(term));
        }

        private Header WithSpine(Header header)
        {
            // Headers not in the spine keep their default SpineId, and a null header from a
            // missing row passes through as null.
            if (header != null && HeaderToSpine.TryGetValue(header.Id, out var spineId))
                header.SpineId = spineId;
            return header;
        }

        public IExtendedHeader GetHeader(int key)
        {
            return WithSpine(connection.Find<Header>(key));
        }

        public IEnumerable<IExtendedHeader> GetChildrenHeadersForParent(int id, bool withTitleOnly = true)
        {
            // Children are sorted by Id. withTitleOnly, on by default, drops headers whose title
            // is null or empty, so RootHeaders and CountChildTitles count titled headers only.
            var children = connection.Table<Header>().Where(X => X.Parent == id).OrderBy(X => X.Id).ToList();
            if (withTitleOnly)
                children = children.Where(X => !string.IsNullOrEmpty(X.Value)).ToList();
            return children.Select(WithSpine).ToList();
        }

        public int GetHeaderCount()
        {
            return connection.Table<Header>().Count();
        }

        public ICollection<int> EveryDoc
        {
            // Loads every header row to collect the ids, in the order the table returns them.
            get { return connection.Table<Header>().ToList().Select(X => X.Id).ToList(); }
        }

        public IEnumerable<IExtendedHeader> RootHeaders
        {
            get { return GetChildrenHeadersForParent(0); }
        }

        /// <summary>
        /// The titles from the top level down to headId, joined by pathSeparator.
        /// </summary>
        public string GetTitlePath(string collectionId, int headId, string pathSeparator, int maxTitleLength, string titleTruncationString, bool withoutFirst = false)
        {
            var titles = new List<string>();
            var header = connection.Find<Header>(headId);
            // Climbs from headId through Parent until it reaches 0 or a missing row, inserting
            // each title at the front so the path reads top-down. An unknown headId gives an empty
            // string. Example: maxTitleLength 5 and the truncation string "..." turn "Chapter One"
            // into "Chapt...".
            while (header != null)
            {
                var title = header.Value ?? "";
                titles.Insert(0, title.Length > maxTitleLength ? title.Substring(0, maxTitleLength) + titleTruncationString : title);
                header = header.Parent == 0 ? null : connection.Find<Header>(header.Parent);
            }
            // withoutFirst drops the top-level title, not the title of headId.
            if (withoutFirst && titles.Count > 0)
                titles.RemoveAt(0);
            return string.Join(pathSeparator, titles);
        }

        public string GetTitle(int headId)
        {
            return connection.Find<Header>(headId)?.Value;
        }

        public int CountChildTitles(int headId)
        {
            return GetChildrenHeadersForParent(headId).Count();
        }

        /// <summary>
        /// Each pair is a term position (Id) and the term's text (Value), in document order.
        /// </summary>
        public IEnumerable<IIntValuePair> GetTermsAroundPositionInHead(int headId, int position, int range)
        {
            // Aliasing Position to Id and the term text to Value lets the joined rows load as Term
            // objects. Example: position 10 with range 3 matches positions 7 to 13 inclusive. Near
            // the start, a negative lower bound simply matches from 0.
            return connection.Query<Term>("SELECT TermToDoc.Position AS Id, Term.Value AS Value FROM TermToDoc JOIN Term ON Term.Id = TermToDoc.TermId WHERE TermToDoc.HeadId = ? AND TermToDoc.Position BETWEEN ? AND ? ORDER BY TermToDoc.Position",
                headId, position - range, position + range);
        }

        public int TranslatePersistentDocToHeader(string persistentDoc)
        {
            throw new NotSupportedException();
        }

        public string TranslateHeaderToPersistentDoc(int headId)
        {
            throw new NotSupportedException();
        }
    }
}
