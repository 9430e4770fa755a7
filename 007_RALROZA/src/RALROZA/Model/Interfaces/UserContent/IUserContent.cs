/*
 * Declares the store for a reader's own content: history, favourites, annotations, annotation
 * types and form submissions, reached through GetConnection. Most mutating methods take a
 * saveAction flag that is true unless the caller passes false. SetMetaContent supplies the
 * metadata index the store works with. The bulk Insert, Update and DeleteModels methods apply
 * instructions grouped by table and keyed by guid, with an optional progress callback.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Utility;
using System;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.UserContent
{
    public interface IUserContent
    {
        /// <summary>
        /// Only the event type, object reference and event string are required. The secondary text,
        /// raw data, outspots and selector default to empty strings, and saveAction defaults to
        /// true.
        /// </summary>
        IGenericHistoryItem AddHistory(HistoryType historyEventType, int historyObjectReference, string HistoryEventString, string secondaryText = "", string rawData = "", string outspots = "", string selector = "", bool saveAction = true);
        /// <summary>
        /// Paging comes in two forms: one takes a maximum count only, the other a skip count and a
        /// maximum. FetchHistoryItemsByType adds a type filter to the skip-and-maximum form.
        /// </summary>
        List<IGenericHistoryItem> GetTopHistoryList(int maxCount);
        int GetHistoryItemsCount();
        int GetHistoryItemsCountForType(HistoryType type);
        List<IGenericHistoryItem> GetTopHistoryList(int skip, int maxCount);
        List<IGenericHistoryItem> FetchHistoryItemsByType(HistoryType historyTypeId, int skip, int maxCount);
        IGenericHistoryItem GetHistoryItem(int index);
        IGenericHistoryItem UpdateHistory(IGenericHistoryItem history);
        /// <summary>
        /// Returns a sequence of ints rather than nothing.
        /// </summary>
        IEnumerable<int> DeleteHistory();

        global::Common.SqlLite.IRepositoryConnection GetConnection();
        IList<IFavourite> Favourites { get; }
        IList<IAnnotation> Annotations { get; }
        IList<IAnnotationType> AnnotationTypes { get; }
        /// <summary>
        /// Annotation types can be addressed by int id or by guid.
        /// </summary>
        IEnumerable<IAnnotation> GetAnnotationsForAnnotationType(int annotationId);
        IEnumerable<IAnnotation> GetAnnotationsForAnnotationType(Guid annotationId);
        IAnnotationType AddAnnotationType(string name, string color, bool saveAction = true);
        IAnnotationType AddAnnotationType(IAnnotationType annot, bool saveAction = true);
        IAnnotationType GetAnnotationType(int id);
        void SetMetaContent(IMetaContent metaContent);
        void Dispose();
        IAnnotation GetAnnotation(int index);
        /// <summary>
        /// AddAnnotation has three overloads. One takes AnnotationContentRange values, one builds
        /// from a note string and an annotation type id, and one further down takes an annotation
        /// model with IAnnotationRange values.
        /// </summary>
        IAnnotation AddAnnotation(IAnnotation annotation, IEnumerable<AnnotationContentRange> ranges, bool saveAction = true);
        IAnnotation AddAnnotation(string note, int annotationTypeId, IEnumerable<IAnnotationRange> ranges, bool saveAction = true);
        IAnnotationRange GetAnnotationRangeModel();

        /// <summary>
        /// Gives a selection as two endpoints, each a segment id, a word count and an offset, and
        /// returns annotation ranges for it.
        /// </summary>
        IEnumerable<IAnnotationRange> GenerateAnnotationRanges(int firstSegmentId, int firstWordCount, int firstOffset, int secondSegmentId, int secondWordCount, int secondOffset);


        IAnnotation GetAnnotationTemplate();
        void HandleOrphanedAnnotations(bool saveAnnot, HashSet<Guid> value);
        IEnumerable<IRelationAnnotationRange> GetHighlightRangesForHeader(int headId);
        IEnumerable<IFavourite> GetFavouritesForHeader(int headerId);

        IEnumerable<IRelationAnnotationRange> GetHighlightRangesForAnnotation(int annotationId);
        IEnumerable<IRelationAnnotationRange> GetHighlightRangesForAnnotationAndHeader(int headId, int annotationId);

        /// <summary>
        /// Relation ranges pair a range with its annotation and annotation type, the same three
        /// inputs GetRelationAnnotationRangeModel takes.
        /// </summary>
        IEnumerable<IRelationAnnotationRange> GetRelationalRangesForHeader(int headId, IEnumerable<IAnnotationRange> ranges);

        IRelationAnnotationRange GetRelationAnnotationRangeModel(IAnnotation annotation, IAnnotationType annotationType,IAnnotationRange range);

        IEnumerable<IAnnotationRange> GetAnnotationRangesForAnnotation(int annotationId);

        IEnumerable<IRelationAnnotationRange> GetHighlightRangesForNewAnnotation(int newHeaderId, IEnumerable<IAnnotationRange> newRanges);
        void UpdateAnnotation(IAnnotation annotation, bool saveAction = true);
        /// <summary>
        /// This overload also receives oldGuid beside the updated annotation.
        /// </summary>
        void UpdateAnnotation(IAnnotation annotation, System.Guid oldGuid, bool saveAction = true);
        void UpdateAnnotationType(IAnnotationType annotationType, bool saveAction=true);
        void DeleteAnnotation(IAnnotation annotation, bool saveAction=true);
        void CreateDeleteAction(IModel X);
        void DeleteAnnotationType(IAnnotationType annotationType, bool saveAction=true);
        IFavourite GetFavourite(int index);
        IFavourite AddFavourite(IFavourite bookmark, bool saveAction=true);
        /// <summary>
        /// Builds a favourite from a name, a document id, a document height, a vertical offset and
        /// a raw data string.
        /// </summary>
        IFavourite AddFavourite(string name, int docId , int yDocHeight, int yOffset, string rawData, bool saveAction=true);
        void UpdateFavourite(IFavourite Favourite, bool saveAction=true);
        IAnnotation AddAnnotation(IAnnotation annotationModel, IEnumerable<IAnnotationRange> ranges, bool saveAction=true);
        void DeleteFavourite(IFavourite bookmark, bool saveAction=true);
        IFavourite GetFavouriteTemplate();
        void Close();
        IEnumerable<int> GetAnnotationsInHeads(IEnumerable<int> heads);
        /// <summary>
        /// Takes separate sequences of starting and ending head ids.
        /// </summary>
        IEnumerable<int> GetAnnotationsInHeadRanges(IEnumerable<int> startingHeads, IEnumerable<int> endingHeads);
        IEnumerable<int> GetFavouritesInHeads(IEnumerable<int> heads);
        void InsertModels(Dictionary<TableRef, Dictionary<Guid, IUCDataRow>> instructions, Action<int, int> reportProgressFunc=null);
        void UpdateModels(Dictionary<TableRef, Dictionary<Guid, IUCDataRow>> instructions, Action<int, int> reportProgressFunc = null);
        void DeleteModels(Dictionary<TableRef, Dictionary<Guid, IUCDataRow>> instructions, Action<int, int> reportProgressFunc = null);
        /// <summary>
        /// table defaults to 0, the zero value of TableRef, when not passed.
        /// </summary>
        void UpdateUserModelGuid(IUserModel model, TableRef table = 0);
        IEnumerable<Guid> GetExistingUCGuids();
        IEnumerable<IIntValuePair> GetUserAndContentTerms(IEnumerable<int> termIds);
        IEnumerable<IContentFavourite> GetContentFavouritesForHeader(int headerId);
        /// <summary>
        /// Takes a segment id, data, schema and UI schema strings, a user id and a form definition
        /// id.
        /// </summary>
        IUserFormSubmission AddTip(int segmentId, string data, string schema, string uISchema, int userId, int userFormDefinitionId);
    }
}
