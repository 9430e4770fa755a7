/*
 * Stored annotation range, linked to its annotation by id and by row UID, within a document id.
 */
namespace RALROZA.Common
{
    public interface IAnnotationRangeData : IRangeData, IUserContentData
    {
        int Id { get; set; }
        int AnnoId { get; set; }
        string AnnoRowUID { get; set; }
        int DocId { get; set; }
    }
}
