/*
 * Keeps a reader's annotation types, annotations with their ranges, bookmarks and history for one
 * book in a keyed SQLite file, through one connection held for the life of the object. The
 * constructor opens that file with its key and makes sure all five tables exist before any other
 * call can use the connection. Annotation types and annotations are written by building fresh row
 * objects from the passed models, filling in a Guid and an update time, and inserting them.
 * Annotation ranges are inserted after their annotation, since they take its Id. Close or Dispose
 * ends the connection; the other members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Utility;

namespace RALROZA.Model.sqlitenet.UserContent
{
    /// <summary>
    /// A reader's own rows for one book, in the keyed user content file: annotation types,
    /// annotations (highlights and notes) with their ranges, bookmarks and history.
    /// </summary>
    public class UserContent : IUserContent
    {
        /// <summary>
        /// Opened in the constructor and owned by this instance; every write below goes through it,
        /// and Close releases it.
        /// </summary>
        private readonly SQLiteConnection connection;

        /// <summary>
        /// iebKey is the key of the user content file; with a wrong key the constructor throws and
        /// no object is made.
        /// </summary>
        public UserContent(string iebKey, string userContentPath, ILogManager logManager)
        {
            // Opening comes first because SqliteKey.Open checks the key by reading the schema, so
            // a wrong key fails here rather than in the table calls below.
            connection = SqliteKey.Open(userContentPath, iebKey);
            // sqlite-net's CreateTable creates each table only when it is missing, so opening an
            // existing file keeps its rows.
            connection.CreateTable<AnnotationType>();
            connection.CreateTable<Annotation>();
            connection.CreateTable<AnnotationRange>();
            connection.CreateTable<Favourite>();
            connection.CreateTable<GenericHistoryItem>();
        }

        public IGenericHistoryItem AddHistory(HistoryType historyEventType, int historyObjectReference, string HistoryEventString, string secondaryText = "", string rawData = "", string outspots = "", string selector = "", bool saveAction = true)
        {
            throw new NotSupportedException();
        }

        public List<IGenericHistoryItem> GetTopHistoryList(int maxCount)
        {
            throw new NotSupportedException();
        }

        public int GetHistoryItemsCount()
        {
            throw new NotSupportedException();
        }

        public int GetHistoryItemsCountForType(HistoryType type)
        {
            throw new NotSupportedException();
        }

        public List<IGenericHistoryItem> GetTopHistoryList(int skip, int maxCount)
        {
            throw new NotSupportedException();
        }

        public List<IGenericHistoryItem> FetchHistoryItemsByType(HistoryType historyTypeId, int skip, int maxCount)
        {
            throw new NotSupportedException();
        }

        public IGenericHistoryItem GetHistoryItem(int index)
        {
            throw new NotSupportedException();
        }

        public IGenericHistoryItem UpdateHistory(IGenericHistoryItem history)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<int> DeleteHistory()
        {
            throw new NotSupportedException();
        }

        public global::Common.SqlLite.IRepositoryConnection GetConnection()
        {
            throw new NotSupportedException();
        }

        public IList<IFavourite> Favourites
        {
            get { throw new NotSupportedException(); }
        }

        public IList<IAnnotation> Annotations
        {
            get { throw new NotSupportedException(); }
        }

        public IList<IAnnotationType> AnnotationTypes
        {
            get { throw new NotSupportedException(); }
        }

        public IEnumerable<IAnnotation> GetAnnotationsForAnnotationType(int annotationId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IAnnotation> GetAnnotationsForAnnotationType(Guid annotationId)
        {
            throw new NotSupportedException();
        }

        public IAnnotationType AddAnnotationType(string name, string color, bool saveAction = true)
        {
            // Only the name and colour are set here, so the overload below gets an empty Guid and
            // gives the new type a fresh one.
            return AddAnnotationType(new AnnotationType { Value = name, Color = color }, saveAction);
        }

        public IAnnotationType AddAnnotationType(IAnnotationType annot, bool saveAction = true)
        {
            // A new row is built instead of inserting the argument, copying only Value, Color,
            // UserId and Guid; an empty Guid becomes a new one, so two calls without a Guid give
            // two different types, while a given Guid is kept as it is.
            var annotationType = new AnnotationType { Value = annot.Value, Color = annot.Color, UserId = annot.UserId, Guid = annot.Guid == Guid.Empty ? Guid.NewGuid() : annot.Guid, LastUpdate = DateTime.UtcNow };
            // The inserted object is the one returned, so the caller gets the stored row rather
            // than its own model.
            connection.Insert(annotationType);
            return annotationType;
        }

        public IAnnotationType GetAnnotationType(int id)
        {
            throw new NotSupportedException();
        }

        public void SetMetaContent(IMetaContent metaContent)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            // Dispose only calls Close, so a using block around this object closes the connection.
            Close();
        }

        public IAnnotation GetAnnotation(int index)
        {
            throw new NotSupportedException();
        }

        public IAnnotation AddAnnotation(IAnnotation annotation, IEnumerable<AnnotationContentRange> ranges, bool saveAction = true)
        {
            throw new NotSupportedException();
        }

        public IAnnotation AddAnnotation(string note, int annotationTypeId, IEnumerable<IAnnotationRange> ranges, bool saveAction = true)
        {
            // The ranges argument is IEnumerable<IAnnotationRange>, so this call binds to the
            // AddAnnotation overload that takes those ranges and inserts them, not the one taking
            // AnnotationContentRange.
            return AddAnnotation(new Annotation { Note = note, AnnotationTypeId = annotationTypeId }, ranges, saveAction);
        }

        public IAnnotationRange GetAnnotationRangeModel()
        {
            // An empty range object for callers to fill with document, spine and positions and
            // then pass to AddAnnotation.
            return new AnnotationRange();
        }

        public IEnumerable<IAnnotationRange> GenerateAnnotationRanges(int firstSegmentId, int firstWordCount, int firstOffset, int secondSegmentId, int secondWordCount, int secondOffset)
        {
            throw new NotSupportedException();
        }

        public IAnnotation GetAnnotationTemplate()
        {
            throw new NotSupportedException();
        }

        public void HandleOrphanedAnnotations(bool saveAnnot, HashSet<Guid> value)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRelationAnnotationRange> GetHighlightRangesForHeader(int headId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IFavourite> GetFavouritesForHeader(int headerId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRelationAnnotationRange> GetHighlightRangesForAnnotation(int annotationId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRelationAnnotationRange> GetHighlightRangesForAnnotationAndHeader(int headId, int annotationId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRelationAnnotationRange> GetRelationalRangesForHeader(int headId, IEnumerable<IAnnotationRange> ranges)
        {
            throw new NotSupportedException();
        }

        public IRelationAnnotationRange GetRelationAnnotationRangeModel(IAnnotation annotation, IAnnotationType annotationType,IAnnotationRange range)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IAnnotationRange> GetAnnotationRangesForAnnotation(int annotationId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRelationAnnotationRange> GetHighlightRangesForNewAnnotation(int newHeaderId, IEnumerable<IAnnotationRange> newRanges)
        {
            throw new NotSupportedException();
        }

        public void UpdateAnnotation(IAnnotation annotation, bool saveAction = true)
        {
            throw new NotSupportedException();
        }

        public void UpdateAnnotation(IAnnotation annotation, System.Guid oldGuid, bool saveAction = true)
        {
            throw new NotSupportedException();
        }

        public void UpdateAnnotationType(IAnnotationType annotationType, bool saveAction=true)
        {
            throw new NotSupportedException();
        }

        public void DeleteAnnotation(IAnnotation annotation, bool saveAction=true)
        {
            throw new NotSupportedException();
        }

        public void CreateDeleteAction(IModel X)
        {
            throw new NotSupportedException();
        }

        public void DeleteAnnotationType(IAnnotationType annotationType, bool saveAction=true)
        {
            throw new NotSupportedException();
        }

        public IFavourite GetFavourite(int index)
        {
            throw new NotSupportedException();
        }

        public IFavourite AddFavourite(IFavourite bookmark, bool saveAction=true)
        {
            throw new NotSupportedException();
        }

        public IFavourite AddFavourite(string name, int docId , int yDocHeight, int yOffset, string rawData, bool saveAction=true)
        {
            throw new NotSupportedException();
        }

        public void UpdateFavourite(IFavourite Favourite, bool saveAction=true)
        {
            throw new NotSupportedException();
        }

        public IAnnotation AddAnnotation(IAnnotation annotationModel, IEnumerable<IAnnotationRange> ranges, bool saveAction=true)
        {
            // Find looks the type up by primary key and gives null when no row has that id, which
            // the next line turns into an empty AnnotationTypeGuid; for example an
            // AnnotationTypeId of 7 with no type 7 still inserts the annotation, with Guid.Empty
            // as its type Guid.
            var annotationType = connection.Find<AnnotationType>(annotationModel.AnnotationTypeId);
            // As with annotation types, a new row is built from the model: an empty Guid is
            // replaced by a new one and LastUpdate is set to the current UTC time.
            var annotation = new Annotation { Note = annotationModel.Note, UserId = annotationModel.UserId, Preview = annotationModel.Preview, AnnotationTypeId = annotationModel.AnnotationTypeId, AnnotationTypeGuid = annotationType?.Guid ?? Guid.Empty, Guid = annotationModel.Guid == Guid.Empty ? Guid.NewGuid() : annotationModel.Guid, LastUpdate = DateTime.UtcNow };
            // The annotation must be inserted before its ranges are built, because each range
            // reads annotation.Id after this call.
            connection.Insert(annotation);
            // Only DocId, Spine, Start and End are copied from each range; ToList runs the
            // projection once, so the same objects are inserted and then attached to the result,
            // and an empty ranges sequence gives an empty list.
            var rows = ranges.Select(X => new AnnotationRange { AnnoId = annotation.Id, DocId = X.DocId, Spine = X.Spine, Start = X.Start, End = X.End }).ToList();
            // sqlite-net's InsertAll wraps its rows in one transaction by default, so the ranges
            // go in together or not at all; the annotation row inserted above is outside that
            // transaction and stays if this call throws.
            connection.InsertAll(rows);
            // Attaching the inserted rows lets the caller see the stored ranges without a further
            // query.
            annotation.Ranges = rows;
            return annotation;
        }

        public void DeleteFavourite(IFavourite bookmark, bool saveAction=true)
        {
            throw new NotSupportedException();
        }

        public IFavourite GetFavouriteTemplate()
        {
            throw new NotSupportedException();
        }

        public void Close()
        {
            // Ends the connection this object opened; other calls that use the connection are not
            // expected to work after this.
            connection.Close();
        }

        public IEnumerable<int> GetAnnotationsInHeads(IEnumerable<int> heads)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<int> GetAnnotationsInHeadRanges(IEnumerable<int> startingHeads, IEnumerable<int> endingHeads)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<int> GetFavouritesInHeads(IEnumerable<int> heads)
        {
            throw new NotSupportedException();
        }

        public void InsertModels(Dictionary<TableRef, Dictionary<Guid, IUCDataRow>> instructions, Action<int, int> reportProgressFunc=null)
        {
            throw new NotSupportedException();
        }

        public void UpdateModels(Dictionary<TableRef, Dictionary<Guid, IUCDataRow>> instructions, Action<int, int> reportProgressFunc = null)
        {
            throw new NotSupportedException();
        }

        public void DeleteModels(Dictionary<TableRef, Dictionary<Guid, IUCDataRow>> instructions, Action<int, int> reportProgressFunc = null)
        {
            throw new NotSupportedException();
        }

        public void UpdateUserModelGuid(IUserModel model, TableRef table = 0)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<Guid> GetExistingUCGuids()
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IIntValuePair> GetUserAndContentTerms(IEnumerable<int> termIds)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IContentFavourite> GetContentFavouritesForHeader(int headerId)
        {
            throw new NotSupportedException();
        }

        public IUserFormSubmission AddTip(int segmentId, string data, string schema, string uISchema, int userId, int userFormDefinitionId)
        {
            throw new NotSupportedException();
        }
    }
}
