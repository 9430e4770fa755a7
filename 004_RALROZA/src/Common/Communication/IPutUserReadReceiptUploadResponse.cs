/*
 * Read receipt result: status, session reference, protocol id and a long Notification value.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPutUserReadReceiptUploadResponse
    {
        StatusCode Status { get; set; }

        Guid SessionRef { get; set; }

        int ProtocolId { get; set; }

        long Notification { get; set; }
    }
}
