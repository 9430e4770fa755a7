/*
 * Requests scores for a publisher's announcements; the response maps announcement GUIDs to integer
 * scores alongside a status, the protocol id and the session.
 */
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IGetAnnouncementScores : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid PublisherRef { get; set; }
    }

    public interface IGetAnnouncementScoresResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Dictionary<Guid, int> AnnouncementScores { get; set; }
    }
}
