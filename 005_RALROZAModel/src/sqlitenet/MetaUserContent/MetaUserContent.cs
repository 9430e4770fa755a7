/*
 * Indexes a reader's annotations in the keyed user content database and answers searches over
 * them, using the book's MetaContent wherever the book's own text is involved. Reads start from
 * AnnotationsOfTypes, which picks annotations by type and, if asked, only those with a note. They
 * then load either the annotations' MetaNote rows, decoded and sorted by header and anchor, or
 * their AnnotationRange rows, sorted by header and start. Highlight terms come from the book's
 * MetaDocument arrays sliced by each range; note terms come from the notes' own arrays. Writes
 * must follow an order: AddMetaAnnotation reads the ranges already stored, and AddTermToAnnotation
 * reads the stored MetaNote and the annotation's note text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using RALROZA.Common;
using RALROZA.Indexer.Implementation;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Model.sqlitenet.MetaUserContent
{
    /// <summary>
    /// The index over a reader's notes and highlights, in the keyed user content file: highlights
    /// are annotation ranges, grouped by annotation type; a note's text is stored as term ids
    /// (MetaNote) and each term lists its notes (TermToAnnotation). Also its write side.
    /// </summary>
    public class MetaUserContent : IMetaUserContent, IMetaUserContentGen
    {
        private readonly SQLiteConnection connection;
        /// <summary>
        /// The book's structure index, used for term lookups in the book's text and for the term
        /// arrays that highlight ranges are sliced from.
        /// </summary>
        private readonly IMetaContent metaContent;

        public MetaUserContent(string iebKey, string userContentPath, ILogManager logManager, IMetaContent metaContent)
        {
            this.metaContent = metaContent;
            connection = SqliteKey.Open(userContentPath, iebKey);
            connection.CreateTable<AnnotationType>();
            connection.CreateTable<Annotation>();
            connection.CreateTable<AnnotationRange>();
            connection.CreateTable<MetaNote>();
            connection.CreateTable<TermToAnnotation>();
        }

        private List<Annotation> AnnotationsOfTypes(HashSet<int> annotationTypeIds, bool notesOnly)
        {
            // A null type set means every annotation. With notesOnly, annotations whose Note is
            // null or empty are dropped.
            var types = annotationTypeIds?.ToList();
            var annotations = types == null
                ? connection.Table<Annotation>().ToList()
                : connection.Table<Annotation>().Where(X => types.Contains(X.AnnotationTypeId)).ToList();
            return notesOnly ? annotations.Where(X => !string.IsNullOrEmpty(X.Note)).ToList() : annotations;
        }

        private List<MetaNote> MetaNotesOf(IEnumerable<int> annotationIds)
        {
            var ids = annotationIds.ToList();
            var notes = connection.Table<MetaNote>().Where(X => ids.Contains(X.AnnotationId)).ToList();
            // Each row is decoded before use, to match the Encode call made before storing in
            // AddMetaAnnotation. The result is sorted by header, then anchor term.
            notes.ForEach(X => X.Decode());
            return notes.OrderBy(X => X.DocumentId).ThenBy(X => X.AnchorTerm).ToList();
        }

        private static IEnumerable<IIntValuePair> AsPairs(IEnumerable<TermToAnnotation> terms)
        {
            // TermToAnnotation rows are copied into Term objects so they return as id/text pairs,
            // like book terms.
            return terms.Select(X => new Term { Id = X.TermId, Value = X.Value }).ToList();
        }

        private IEnumerable<TermToAnnotation> MatchNoteTerms(IList<IQueryToken> term)
        {
            return connection.Query<TermToAnnotation>("SELECT * FROM TermToAnnotation WHERE Value" + QueryTokenPattern.LikeClause, QueryTokenPattern.ToLike(term));
        }

        private IEnumerable<IIntValuePair> MatchAnnotationTypes(IList<IQueryToken> term)
        {
            return connection.Query<AnnotationType>("SELECT * FROM AnnotationType WHERE Value" + QueryTokenPattern.LikeClause, QueryTokenPattern.ToLike(term));
        }

        public global::Common.SqlLite.IRepositoryConnection GetConnection()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The notes of the given types (null: any) that contain one of the given terms (null: any)
        /// and sit in one of the headers of tocFilter (null: any), grouped by header.
        /// </summary>
        public IEnumerable<IMetaNote> GetAllNoteDocOccurences(IEnumerable<int> fielding1, IEnumerable<int> fielding2, HashSet<int> tocFilter)
        {
            // fielding1 names the annotation types and fielding2 the term ids. Only annotations
            // with a non-empty Note are considered, and a note passes the term filter when any one
            // of its term ids is in the set.
            var notes = MetaNotesOf(AnnotationsOfTypes(fielding1 == null ? null : new HashSet<int>(fielding1), true).Select(X => X.Id));
            var terms = fielding2 == null ? null : new HashSet<int>(fielding2);
            return notes.Where(X => (tocFilter == null || tocFilter.Contains(X.DocumentId)) && (terms == null || X.Content.Any(terms.Contains))).ToList();
        }

        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            connection.Close();
        }

        public IMetaNote GetMetaNote(int annotationId)
        {
            throw new NotSupportedException();
        }

        public void ClearMetaActions()
        {
            throw new NotSupportedException();
        }

        public void SetMetaNote(IAnnotation annotation, IEnumerable<IAnnotationRange> ranges)
        {
            throw new NotSupportedException();
        }

        public void DeleteMetaAction(IMetaActionsData action)
        {
            throw new NotSupportedException();
        }

        public IModel GetUCObjectByGuid(IModel Object)
        {
            throw new NotSupportedException();
        }

        public void DeleteMetaNote(IMetaNote oldMeta, IAnnotation oldAnno)
        {
            throw new NotSupportedException();
        }

        public IAnnotationType GetAnnotationTypeByGuid(Guid ident)
        {
            throw new NotSupportedException();
        }

        public void UpdateMetaNote(IMetaNote oldMeta, IAnnotation oldAnnotation, IAnnotation newAnnotation, IEnumerable<IAnnotationRange> ranges)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IContentFavourite> CreateContentFavourites(IEnumerable<IFavourite> faves, IEnumerable<int[]> heightOffsetHead)
        {
            throw new NotSupportedException();
        }

        public IMetaActionsData GetMetaAction(int id)
        {
            throw new NotSupportedException();
        }

        public void SetMetaAction(int actionID, TableRef actionType, ModificationType modification, Guid UCGuid, byte[] serializedUC)
        {
            throw new NotSupportedException();
        }

        public void SetMetaAction(IMetaActionsData action)
        {
            throw new NotSupportedException();
        }

        public IMetaActionsData BuildMetaAction(IMetaActionsData oldAction, byte[] UCObject, Guid newGuid, ModificationType newModificationType)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IMetaActionsData> GetMetaActionsList()
        {
            throw new NotSupportedException();
        }

        public int LastUnsyncedUserTerm
        {
            get { throw new NotSupportedException(); }
        }

        public IEnumerable<INoteToDoc> ResolveDocNoteRelationships(HashSet<int> annotationTypeIds, HashSet<int> DocIds)
        {
            // DocIds must not be null. Only notes anchored in one of its headers are returned.
            return MetaNotesOf(AnnotationsOfTypes(annotationTypeIds, true).Select(X => X.Id)).Where(X => DocIds.Contains(X.DocumentId)).ToList();
        }

        public IEnumerable<IAnnotationRange> ResolveHighlightRelationships(HashSet<int> annotationTypeIds)
        {
            // notesOnly is false here, so annotations count whether or not they carry a note.
            var ids = AnnotationsOfTypes(annotationTypeIds, false).Select(X => X.Id).ToList();
            // The ranges are loaded and then sorted in memory by header and start, so callers can
            // merge them with other per-header lists.
            return connection.Table<AnnotationRange>().Where(X => ids.Contains(X.AnnoId)).ToList()
                .OrderBy(X => X.DocId).ThenBy(X => X.Start).ToList();
        }

        public IEnumerable<IAnnotationRange> ResolveHighlightRelationships(HashSet<int> annotationTypeIds, HashSet<int> DocIds)
        {
            // Filters the full sorted result in memory rather than in the query.
            return ResolveHighlightRelationships(annotationTypeIds).Where(X => DocIds.Contains(X.DocId)).ToList();
        }

        /// <summary>
        /// Terms of the notes' text.
        /// </summary>
        public IEnumerable<IIntValuePair> ResolveNoteTermTermList(IList<IQueryToken> term)
        {
            return AsPairs(MatchNoteTerms(term));
        }

        /// <summary>
        /// Terms of the book's text (a highlight covers book text).
        /// </summary>
        public IEnumerable<IIntValuePair> ResolveHighlightTermTermList(IList<IQueryToken> term)
        {
            return metaContent.ResolveTermTermList(term);
        }

        public IEnumerable<IIntValuePair> ResolveAnnotationTermTermList(IList<IQueryToken> term)
        {
            // Joins the book's terms and the notes' terms into one list of pairs.
            return metaContent.ResolveTermTermList(term).Union(ResolveNoteTermTermList(term)).ToList();
        }

        /// <summary>
        /// Names of annotation types.
        /// </summary>
        public IEnumerable<IIntValuePair> ResolveNoteTermList(IList<IQueryToken> term)
        {
            return MatchAnnotationTypes(term);
        }

        public IEnumerable<IIntValuePair> ResolveHighlightTermList(IList<IQueryToken> term)
        {
            // Notes and highlights are both searched by annotation type name, so this method and
            // ResolveNoteTermList return the same matches.
            return MatchAnnotationTypes(term);
        }

        public HashSet<int> GetDocsForNote(HashSet<int> annotationTypeIds)
        {
            throw new NotSupportedException();
        }

        public HashSet<int> GetDocsForHighLight(HashSet<int> annotationTypeIds)
        {
            throw new NotSupportedException();
        }

        public HashSet<int> GetTermsForNote(HashSet<int> annotationTypeIds)
        {
            // Collects the distinct term ids of every note of the given types; a null type set
            // takes every note.
            return new HashSet<int>(MetaNotesOf(AnnotationsOfTypes(annotationTypeIds, true).Select(X => X.Id)).SelectMany(X => X.Content));
        }

        /// <summary>
        /// The book's terms inside the highlights of the given types.
        /// </summary>
        public HashSet<int> GetTermsForHighlight(HashSet<int> annotationTypeIds)
        {
            var result = new HashSet<int>();
            foreach (var range in ResolveHighlightRelationships(annotationTypeIds))
            {
                // A header with no MetaDocument gives an empty array, so its ranges add nothing.
                var document = metaContent.GetMetaDocument(range.DocId)?.Content.ToArray() ?? new int[0];
                // Positions run from the range's start term to its end term inclusive, clamped to
                // 0 and to the array length. Example: the document [4, 8, 8, 2, 6] with terms 1 to
                // 3 adds {8, 2}. An end past the last position stops at index 4.
                for (var i = Math.Max(range.Start.TermIndex, 0); i <= range.End.TermIndex && i < document.Length; i++)
                    result.Add(document[i]);
            }
            return result;
        }

        public HashSet<int> GetTermsForAnnotation(HashSet<int> annotationTypeIds)
        {
            // The highlight set is built fresh by GetTermsForHighlight, so adding the note terms
            // to it changes no stored data.
            var result = GetTermsForHighlight(annotationTypeIds);
            result.UnionWith(GetTermsForNote(annotationTypeIds));
            return result;
        }

        public IEnumerable<int> NotesForDoc(int headId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<int> AnnotationsWithNotesForDoc(int headId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IContentNote> CreateContentNotes(IEnumerable<KeyValuePair<int, bool>> result)
        {
            throw new NotSupportedException();
        }

        // Write side.

        /// <summary>
        /// Stores a note's text as term ids, anchored where the annotation's first range starts.
        /// </summary>
        public void AddMetaAnnotation(int annotationId, int[] contentList)
        {
            // Anchors the note at the earliest range, by header and then start, so the ranges must
            // be stored first. With no range, the note gets DocumentId 0 and AnchorTerm 0.
            var first = connection.Table<AnnotationRange>().Where(X => X.AnnoId == annotationId).ToList().OrderBy(X => X.DocId).ThenBy(X => X.Start).FirstOrDefault();
            var note = new MetaNote { AnnotationId = annotationId, DocumentId = first?.DocId ?? 0, AnchorTerm = first?.StartTerm ?? 0, Content = contentList };
            // Encode runs after Content is set and before the row is written; MetaNotesOf decodes
            // the row when reading it back.
            note.Encode();
            // InsertOrReplace writes over a row with the same key instead of failing.
            connection.InsertOrReplace(note);
        }

        /// <summary>
        /// A term's text is the note's own word at the term's place (a word only in a note has no
        /// row in the book's Term table), so AddMetaAnnotation comes first.
        /// </summary>
        public void AddTermToAnnotation(int termId, HashSet<int> annotations)
        {
            // First throws InvalidOperationException when none of the given annotations' notes
            // contains termId.
            var note = MetaNotesOf(annotations).First(X => X.Content.Contains(termId));
            var indexer = new UserContentIndexer(new UserContentTokenizer());
            // The stored note text is tokenized again, and the word at the term's first position
            // in note.Content is taken. This relies on the tokenizer yielding words in the same
            // order and number as the stored ids. Example: Content [12, 40, 12] with termId 40
            // gives index 1, so Value is indexer.Terms[1].
            indexer.Index(connection.Find<Annotation>(note.AnnotationId).Note);
            connection.InsertOrReplace(new TermToAnnotation { TermId = termId, Value = indexer.Terms[Array.IndexOf(note.Content, termId)], AnnotationIds = annotations });
        }
    }
}
