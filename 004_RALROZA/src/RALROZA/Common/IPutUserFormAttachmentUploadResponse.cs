/*
 * Status reply to an attachment upload, with session, protocol id and a Notification value.
 */
using System;
using Common.Communication;

namespace RALROZA.Common;

public interface IPutUserFormAttachmentUploadResponse {
    StatusCode Status { get; set; }
    Guid SessionRef { get; set; }
    int ProtocolId { get; set; }
    long Notification { get; set; }

}
