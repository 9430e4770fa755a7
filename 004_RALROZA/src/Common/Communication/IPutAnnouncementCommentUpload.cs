/*
 * Comment upload that addresses an announcement by numeric AnnouncementId, whereas the rating and
 * read receipt requests use a Guid.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPutAnnouncementCommentUpload : ITerminalRequest
    {
        int ProtocolId { get; set; }

        long AnnouncementId { get; set; }

        Guid SessionRef { get; set; }

        string Comment { get; set; }
    }
}
