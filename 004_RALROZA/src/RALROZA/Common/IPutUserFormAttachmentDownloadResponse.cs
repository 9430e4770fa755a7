/*
 * Reply listing IUserFormSubmissionAttachment items along with status, session reference, protocol
 * id and a long Notification value.
 */
using RALROZA.Common;
using System;
using Common.Communication;
using System.Collections.Generic;

namespace RALROZA.Common {
    public interface IPutUserFormAttachmentDownloadResponse {
        StatusCode Status { get; set; }
        Guid SessionRef { get; set; }
        int ProtocolId { get; set; }
        long Notification { get; set; }
        IEnumerable<IUserFormSubmissionAttachment> Attachments { get; set; }

    }

}
