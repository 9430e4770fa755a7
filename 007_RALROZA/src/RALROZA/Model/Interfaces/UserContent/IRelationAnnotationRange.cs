/*
 * An annotation range that also references its annotation and annotation type.
 */
namespace RALROZA.Model.Interfaces.UserContent
{
    public interface IRelationAnnotationRange : IAnnotationRange
    {
        IAnnotation Annotation { get; set; }
        IAnnotationType AnnotationType { get; set; }
    }
}
