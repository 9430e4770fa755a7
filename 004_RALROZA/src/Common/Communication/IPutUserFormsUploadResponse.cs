/*
 * Form upload result: status, session reference, protocol id and a long Notification value.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPutUserFormsUploadResponse
    {
        StatusCode Status { get; set; }

        Guid SessionRef { get; set; }

        int ProtocolId { get; set; }

        long Notification { get; set; }
    }
}
