/*
 * Opens one book's content database with a key and serves two sides over it. The read side returns
 * document text, term rows and terms matched by pattern; the write side fills the same tables
 * while the file is built. The constructor opens the connection and makes sure every table exists
 * before any other call, and every member that touches data then uses that one connection until
 * Close or Dispose. Several write calls feed readers elsewhere: AddTermToDoc writes both
 * per-position rows and the whole term array that MetaContent reads, and AddHeader and AddSpine
 * together give the header tree and the reading order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Utility;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Model.sqlitenet.Content
{
    /// <summary>
    /// A book's content, read from its keyed content file: documents, terms, fields, spine and
    /// resources. Also its write side, used to build the file.
    /// </summary>
    public class Content : IContent, IContentGen
    {
        /// <summary>
        /// Opened once in the constructor and shared by every read and write until Close.
        /// </summary>
        private readonly SQLiteConnection connection;

        public Content(string iebKey, string contentPath, ILogManager logManager)
        {
            connection = SqliteKey.Open(contentPath, iebKey);
            // CreateTable creates a table only when it is missing and adds any missing columns.
            // Opening an existing file therefore keeps its rows, while a new path gets empty
            // tables ready for the write side.
            connection.CreateTable<Document>();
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
            connection.CreateTable<Resource>();
            connection.CreateTable<ResourceMeta>();
            connection.CreateTable<BookMeta>();
        }

        public string GetNextDocument(RALROZA.Views.Interfaces.IReaderStat headerCopy)
        {
            throw new NotSupportedException();
        }

        public string GetPreviousDocument(RALROZA.Views.Interfaces.IReaderStat headerCopy)
        {
            throw new NotSupportedException();
        }

        public string GetDocument(RALROZA.Views.Interfaces.IReaderStat headerOrginal)
        {
            throw new NotSupportedException();
        }

        public string GetDocumentContent(int headId)
        {
            // Find looks the row up by primary key and returns null when it is absent, so an
            // unknown headId yields null rather than an exception.
            return connection.Find<Document>(headId)?.Value;
        }

        public IEnumerable<ISpineDoc> GetSeveralNextDocuments(int spineId, int count)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ISpineDoc> GetSeveralPrevDocuments(int spineId, int count)
        {
            throw new NotSupportedException();
        }

        IEnumerable<ITerm> IContent.Terms
        {
            // Reads the whole Term table into a list on every access, so a large book loads every
            // term.
            get { return connection.Table<Term>().ToList(); }
            set { throw new NotSupportedException(); }
        }

        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            // With the Disposed guard, Close and Dispose can both run, in either order and more
            // than once, and only the first call closes the connection.
            if (Disposed)
                return;
            connection.Close();
            Disposed = true;
        }

        public bool Disposed { get; private set; }

        public IContentSegment CreateContentSegment(RALROZA.Views.Interfaces.IReaderStat readerStat)
        {
            throw new NotSupportedException();
        }

        public IResource GetResource(int resourceId)
        {
            throw new NotSupportedException();
        }

        public IResource GetResourceByName(string resourceName)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IResource> GetResourcesByType(ResourceType resourceType)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IResource> GetAboutResources(IEnumerable<int> ids)
        {
            throw new NotSupportedException();
        }

        public string GetField(int fId)
        {
            throw new NotSupportedException();
        }

        public ITitleDocIdRef GetDocumentIdReference(int docIdRefId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IIntValuePair> MatchTerms(IList<IQueryToken> term)
        {
            // The pattern text comes from QueryTokenPattern, and its values are passed as query
            // arguments, so sqlite-net binds them rather than pasting them into the SQL string.
            return connection.Query<Term>("SELECT * FROM Term WHERE Value" + QueryTokenPattern.LikeClause, QueryTokenPattern.ToLike(term));
        }

        public string GetTermString(int tId)
        {
            return connection.Find<Term>(tId)?.Value;
        }

        public ISpine GetSpine(int id)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IField> GetFields()
        {
            throw new NotSupportedException();
        }

        // Write side.

        public void CreateIndexes()
        {
            // sqlite-net creates the [Indexed] indexes with each table.
        }

        public IEnumerable<string> SanityCheck()
        {
            throw new NotSupportedException();
        }

        public IPanCollection TitleTerms { get; set; }
        public IPanCollection TitleFields { get; set; }
        public IPanCollection TitleDocIdRefs { get; set; }
        public IPanCollection TitleResources { get; set; }

        public void AddTitleTerms(IDictionary<string, int> terms)
        {
            throw new NotSupportedException();
        }

        public void AddTitleFields(IDictionary<string, int> fields)
        {
            throw new NotSupportedException();
        }

        public void AddTitleDocIdRefs(IDictionary<string, int> docIds)
        {
            throw new NotSupportedException();
        }

        public void AddTitleResources(IDictionary<string, int> resources)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ICommonTerm> Terms
        {
            // Makes the same full-table read as the IContent.Terms getter, typed for the write
            // side's common term interface.
            get { return connection.Table<Term>().ToList(); }
        }

        public IEnumerable<ICommonField> Fields
        {
            get { return connection.Table<Field>().ToList(); }
        }

        public IEnumerable<ICommonSpine> Spine
        {
            // Sorted by Id, so the list is in spine id order whatever order the rows come back in.
            get { return connection.Table<Spine>().OrderBy(X => X.Id).ToList(); }
        }

        public ICommonDocument GetDocument(int id)
        {
            // Returns null for an unknown id, like GetDocumentContent on the read side.
            return connection.Find<Document>(id);
        }

        public ICommonHeader GetHeader(int id)
        {
            return connection.Find<Header>(id);
        }

        ICommonResource IContentGen.GetResource(int id)
        {
            throw new NotSupportedException();
        }

        ICommonResource IContentGen.GetResourceByName(string resourceName)
        {
            throw new NotSupportedException();
        }

        public ICommonResourceMeta GetResourceMeta(int id)
        {
            throw new NotSupportedException();
        }

        public ICommonResourceMeta GetResourceMetaByName(string resourceName)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ICommonResourceMeta> GetResourceMetaByType(ResourceType type)
        {
            throw new NotSupportedException();
        }

        public void AddResource(ICommonResource resource, ICommonResourceMeta resourceMeta)
        {
            throw new NotSupportedException();
        }

        public void UpdateResource(ICommonResource resource)
        {
            throw new NotSupportedException();
        }

        public void AddDoc(int id, string value)
        {
            connection.Insert(new Document { Id = id, Value = value });
        }

        public void UpdateDoc(ICommonDocument content)
        {
            // Update matches rows by primary key. A document whose Id has no row changes nothing
            // and adds no row, so new documents must go through AddDoc.
            connection.Update(new Document { Id = content.Id, Value = content.Value });
        }

        public void AddTerms(IEnumerable<IPanModel> terms)
        {
            // sqlite-net's InsertAll runs the inserts in one transaction by default, so a row that
            // fails leaves none of the batch behind. The ids come from the input and are not
            // generated.
            connection.InsertAll(terms.Select(X => new Term { Id = X.Id, Value = X.Value }));
        }

        public void AddTerms(IEnumerable<KeyValuePair<int, string>> terms)
        {
            connection.InsertAll(terms.Select(X => new Term { Id = X.Key, Value = X.Value }));
        }

        public void AddFields(IEnumerable<KeyValuePair<int, string>> fields)
        {
            connection.InsertAll(fields.Select(X => new Field { Id = X.Key, Value = X.Value }));
        }

        public void AddField(int fId, string content)
        {
            connection.Insert(new Field { Id = fId, Value = content });
        }

        public void AddBookMeta(string name, string value)
        {
            connection.Insert(new BookMeta { Name = name, Value = value });
        }

        public void AddBookMetas(IEnumerable<KeyValuePair<string, string>> contents)
        {
            connection.InsertAll(contents.Select(X => new BookMeta { Name = X.Key, Value = X.Value }));
        }

        /// <summary>
        /// Appends the document (a header id) to the reading order.
        /// </summary>
        public void AddSpine(int documentId)
        {
            // Only the header id is set here; the spine row's own Id is left to the table.
            // MetaContent turns these rows into its SpineToHeader and HeaderToSpine maps.
            connection.Insert(new Spine { Document = documentId });
        }

        /// <summary>
        /// parentId is 0 for a top-level header.
        /// </summary>
        public void AddHeader(int id, int parentId, string title, int childCount)
        {
            // MetaContent treats Parent 0 as the top level: RootHeaders lists the headers under 0,
            // and GetTitlePath stops climbing there. A top-level header must therefore never be
            // given a real header's id as its parent.
            connection.Insert(new Header { Id = id, Parent = parentId, Value = title, ChildCount = childCount });
        }

        public void AddAggTerms(IEnumerable<string> aggTerms)
        {
            connection.InsertAll(aggTerms.Select(X => new AggTerm { Value = X }));
        }

        public void AddFieldRangeToDoc(int fieldId, int documentId, int rangeStartTermIndex, int rangeStartTermCharIndex, int rangeEndTermIndex, int rangeEndTermCharIndex)
        {
            // This form stores the start and end as separate term and character indexes.
            // AddFieldRangeToDocs stores ContentRange Start and End instead, and
            // MetaContent.GetRelatedHighlights reads Start and End.
            connection.Insert(new FieldRangeToDoc { FieldId = fieldId, DocId = documentId, StartTerm = rangeStartTermIndex, StartChar = rangeStartTermCharIndex, EndTerm = rangeEndTermIndex, EndChar = rangeEndTermCharIndex });
        }

        public void AddFieldRangeToDocs(int fieldId, int documentId, IEnumerable<ContentRange> ranges)
        {
            connection.InsertAll(ranges.Select(X => new FieldRangeToDoc { FieldId = fieldId, DocId = documentId, Start = X.Start, End = X.End }));
        }

        public void AddFieldToTerm(int fieldId, HashSet<int> terms)
        {
            // InsertOrReplace keeps one row per field id, so a second call for the same field
            // replaces its term set instead of merging with it.
            connection.InsertOrReplace(new FieldToTerm { Id = fieldId, TermIds = terms });
        }

        public void AddFieldToTerm(int fieldId, HashSet<string> terms)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The array index is the term position in the document.
        /// </summary>
        public void AddTermToDoc(int documentId, int[] contentList)
        {
            // Writes one TermToDoc row per position, so a term repeated in the text gets a row for
            // each place it appears. Example: documentId 7 with [5, 9, 5] gives (7,5,0), (7,9,1)
            // and (7,5,2), and MetaContent takes 2 as the last position of document 7.
            connection.InsertAll(contentList.Select((X, i) => new TermToDoc { HeadId = documentId, TermId = X, Position = i }));
            // The whole array is also kept as a single MetaDocument, which MetaUserContent indexes
            // by position to find the terms under a highlight. On a repeat call InsertOrReplace
            // replaces this row, while the per-position rows above are inserted again.
            connection.InsertOrReplace(new MetaDocument { Id = documentId, Content = contentList });
        }

        public void AddTermToDoc(int documentId, IEnumerable<string> contentList)
        {
            throw new NotSupportedException();
        }

        public void AddTermToTitle(int documentId, int[] contentList)
        {
            // Applies the same position-numbered expansion as AddTermToDoc, into TermToTitle rows,
            // but keeps no whole-array copy.
            connection.InsertAll(contentList.Select((X, i) => new TermToTitle(documentId, X, i)));
        }

        public void AddTermToTitle(int documentId, IEnumerable<string> contentList)
        {
            throw new NotSupportedException();
        }
    }
}
