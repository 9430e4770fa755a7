/*
 * Describes a submission tied to a document and a user form definition, holding a string value and
 * an integer array, with Encode and Decode operations left to implementers.
 */
namespace Interfaces.Model.Community
{
    public interface IMetaSubmission
    {
        int SubmissionId { get; set; }
        int DocumentId { get; set; }
        int UserFormDefinitionId { get; set; }
        string MValue { get; set; }
        int[] Content { get; set; }
        void Encode();
        void Decode();
    }
}
