/*
 * Reply to a UC upload with status, version, a server timestamp and a long Notification value.
 */
using System;
using Common.Communication;

namespace RALROZA.Common;

public interface IPutUCUploadResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }

    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
    DateTime ServerTimestamp { get; set; }

    long Notification { get; set; }
}
