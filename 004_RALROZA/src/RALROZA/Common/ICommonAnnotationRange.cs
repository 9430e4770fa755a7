/*
 * A range belonging to annotation AnnoId within document DocId, with its own Id.
 */
namespace RALROZA.Common
{ 
    public interface ICommonAnnotationRange : IRange, IModel
    {
        int Id { get; set; }
        int AnnoId { get; set; }
        int DocId { get; set; }
    }
}
