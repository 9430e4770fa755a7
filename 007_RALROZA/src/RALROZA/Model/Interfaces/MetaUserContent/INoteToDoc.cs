/*
 * Links an annotation to a document through an anchor term.
 */
namespace RALROZA.Model.Interfaces.MetaUserContent
{
    public interface INoteToDoc
    {
        int DocumentId { get; set; }
        int AnnotationId { get; set; }
        int AnchorTerm { get; set; }
    }
}
