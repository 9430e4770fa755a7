/*
 * Upload of user form submissions, with side dictionaries keyed by submission Guid that map each
 * submission to titles, a version and a form definition.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPutUserFormsUpload : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        IEnumerable<IUserFormSubmission> UserFormSubmissions { get; set; }

        /// <summary>
        /// Here each submission Guid maps to many title Guids. In the two dictionaries below, it
        /// maps to exactly one Guid.
        /// </summary>
        Dictionary<Guid, IEnumerable<Guid>> SubmissionToTitles { get; set; }

        Dictionary<Guid, Guid> SubmissionToVersionRef { get; set; }

        Dictionary<Guid, Guid> SubmissionToUserFormDefinitionRef { get; set; }
    }
}
