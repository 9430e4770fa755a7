/*
 * Reply carrying status and the VersionRef that was put.
 */
using System;

namespace RALROZA.Common;

public interface IPutVersionResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
}
