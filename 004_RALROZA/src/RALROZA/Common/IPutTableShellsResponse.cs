/*
 * Reply with status and the version reference the shells were sent for.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutTableShellsResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

}
