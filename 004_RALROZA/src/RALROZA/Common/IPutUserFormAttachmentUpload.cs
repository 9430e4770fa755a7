/*
 * Uploads attachments for one user form submission, identified by the title Guid and the
 * submission Guid, within a session.
 */
using System;
using System.Collections.Generic;

namespace RALROZA.Common {

    public interface IPutUserFormAttachmentUpload : ITerminalRequest {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid TitleRef { get; set; }
        Guid UserFormSubmissionRef { get; set; }
        IEnumerable<IUserFormSubmissionAttachment> Attachments { get; set; }
    }

}
