/*
 * Declares the index over notes, highlights and annotations, reached through a repository
 * connection. It stores, updates and deletes note metadata alongside annotations and their ranges.
 * It keeps meta actions that record changes by table, modification type, guid and serialized
 * bytes. It turns query tokens or annotation type ids into terms and documents, and builds the
 * content note and favourite objects attached to displayed segments.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Utility.Interfaces;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.MetaUserContent
{
    public interface IMetaUserContent
    {
        global::Common.SqlLite.IRepositoryConnection GetConnection();
        /// <summary>
        /// Takes two id sets plus the tocFilter set and returns the matching note metadata.
        /// </summary>
        IEnumerable<IMetaNote> GetAllNoteDocOccurences(IEnumerable<int> fielding1, IEnumerable<int> fielding2, HashSet<int> tocFilter);
        void Dispose();
        IMetaNote GetMetaNote(int annotationId);
        void ClearMetaActions();
        void SetMetaNote(IAnnotation annotation, IEnumerable<IAnnotationRange> ranges);
        void DeleteMetaAction(IMetaActionsData action);
        IModel GetUCObjectByGuid(IModel Object);
        void DeleteMetaNote(IMetaNote oldMeta, IAnnotation oldAnno);
        IAnnotationType GetAnnotationTypeByGuid(System.Guid ident);
        void UpdateMetaNote(IMetaNote oldMeta, IAnnotation oldAnnotation, IAnnotation newAnnotation, IEnumerable<IAnnotationRange> ranges);
        /// <summary>
        /// heightOffsetHead supplies one int array alongside the favourites.
        /// </summary>
        IEnumerable<IContentFavourite> CreateContentFavourites(IEnumerable<IFavourite> faves, IEnumerable<int[]> heightOffsetHead);
        IMetaActionsData GetMetaAction(int id);
        /// <summary>
        /// A meta action can be set from its parts or from an assembled IMetaActionsData.
        /// BuildMetaAction derives a new action from an old one, given new serialized bytes, a guid
        /// and a modification type.
        /// </summary>
        void SetMetaAction(int actionID, TableRef actionType, ModificationType modification, System.Guid UCGuid, byte[] serializedUC);
        void SetMetaAction(IMetaActionsData action);
        IMetaActionsData BuildMetaAction(IMetaActionsData oldAction, byte[] UCObject, System.Guid newGuid, ModificationType newModificationType);
        IEnumerable<IMetaActionsData> GetMetaActionsList();
        int LastUnsyncedUserTerm { get; }
        IEnumerable<INoteToDoc> ResolveDocNoteRelationships(HashSet<int> annotationTypeIds, HashSet<int> DocIds);
        IEnumerable<IAnnotationRange> ResolveHighlightRelationships(HashSet<int> annotationTypeIds);
        IEnumerable<IAnnotationRange> ResolveHighlightRelationships(HashSet<int> annotationTypeIds, HashSet<int> DocIds);
        /// <summary>
        /// The Resolve methods take query token lists and return int/value pairs, one method each
        /// for notes, highlights and annotations.
        /// </summary>
        IEnumerable<IIntValuePair> ResolveNoteTermTermList(IList<IQueryToken> term);
        IEnumerable<IIntValuePair> ResolveHighlightTermTermList(IList<IQueryToken> term);
        IEnumerable<IIntValuePair> ResolveAnnotationTermTermList(IList<IQueryToken> term);
        IEnumerable<IIntValuePair> ResolveNoteTermList(IList<IQueryToken> term);
        IEnumerable<IIntValuePair> ResolveHighlightTermList(IList<IQueryToken> term);
        HashSet<int> GetDocsForNote(HashSet<int> annotationTypeIds);
        HashSet<int> GetDocsForHighLight(HashSet<int> annotationTypeIds);
        HashSet<int> GetTermsForNote(HashSet<int> annotationTypeIds);
        HashSet<int> GetTermsForHighlight(HashSet<int> annotationTypeIds);
        HashSet<int> GetTermsForAnnotation(HashSet<int> annotationTypeIds);
        IEnumerable<int> NotesForDoc(int headId);
        IEnumerable<int> AnnotationsWithNotesForDoc(int headId);
        void Close();
        IEnumerable<IContentNote> CreateContentNotes(IEnumerable<KeyValuePair<int, bool>> result);
    }
}
