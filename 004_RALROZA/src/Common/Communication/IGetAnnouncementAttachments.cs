/*
 * Fetches the attachments of one announcement named by GUID, sending LastAttachmentRequestDate
 * with the request; the response returns a status, the protocol id, the session and the attachment
 * records.
 */
using Common.Announcement;
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IGetAnnouncementAttachments : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid AnnouncementRef { get; set; }

        DateTime LastAttachmentRequestDate { get; set; }
    }

    public interface IGetAnnouncementAttachmentsResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        IEnumerable<IAnnouncementAttachment> Attachments { get; set; }
    }
}
