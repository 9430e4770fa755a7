/*
 * Links a submission to a term id at a given position.
 */
namespace Interfaces.Model.Community
{
    public interface ISubmissionTerm
    {
        int SubmissionId { get; set; }
        int TermId { get; set; }
        int Position { get; set; }
    }
}
