/*
 * Read receipt request naming an announcement by Guid, within a protocol id and session.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPutAnnouncementReadReceiptUpload : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid AnnouncementRef { get; set; }

        Guid SessionRef { get; set; }
    }
}
