/*
 * Attachment download request naming a title and one user form submission, both by Guid reference.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPutUserFormAttachmentDownload : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid TitleRef { get; set; }

        Guid UserFormSubmissionRef { get; set; }
    }
}
