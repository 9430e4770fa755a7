/*
 * Form download result: status, session, protocol id and Notification, plus three lists.
 * Submissions and rejections are both IUserFormSubmission, and the third list holds form
 * definitions.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPutUserFormsDownloadResponse
    {
        StatusCode Status { get; set; }

        Guid SessionRef { get; set; }

        int ProtocolId { get; set; }

        long Notification { get; set; }

        IEnumerable<IUserFormSubmission> Submissions { get; set; }

        IEnumerable<IUserFormSubmission> Rejections { get; set; }

        IEnumerable<IUserFormDefinition> Definitions { get; set; }
    }
}
