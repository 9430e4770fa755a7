/*
 * Fetches announcements for a publisher, sending a server timestamp; the response splits
 * announcement records into Announcements and Rejections, adds comments, and holds tag lists in a
 * dictionary keyed by GUID.
 */
using Common.Announcement;
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IGetAnnouncements : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        DateTime ServerTimeStamp { get; set; }

        Guid PublisherRef { get; set; }
    }

    public interface IGetAnnouncementsResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        IEnumerable<IAnnouncement> Announcements { get; set; }

        IEnumerable<IAnnouncement> Rejections { get; set; }

        IEnumerable<IAnnouncementComment> Comments { get; set; }

        Dictionary<Guid, IEnumerable<ITag>> Tags { get; set; }
    }
}
