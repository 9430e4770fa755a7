/*
 * Returns subscribed publisher info, a total title count and a timestamp, with status and session.
 */
using System;

namespace RALROZA.Common;

public interface IRequestNextNPublisherTitlesResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    DateTime Timestamp { get; set; }

    ISubscribedPublisherInfo Publisher { get; set; }

    int TotalTitles { get; set; }
}
