/*
 * Rating request for an announcement chosen by Guid. Rating is a short, so it holds values from
 * -32768 to 32767.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPutAnnouncementRating : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid AnnouncementRef { get; set; }

        Guid SessionRef { get; set; }

        short Rating { get; set; }
    }
}
