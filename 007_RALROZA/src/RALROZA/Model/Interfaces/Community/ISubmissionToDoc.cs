/*
 * Declares three settable ints: a document id, a submission id and an anchor term.
 */
namespace RALROZA.Model.Interfaces.Community
{
    public interface ISubmissionToDoc
    {
        int DocumentId { get; set; }
        int SubmissionId { get; set; }
        int AnchorTerm { get; set; }
    }
}
