/*
 * Returns the BookShell bytes for the requested version along with status.
 */
using System;

namespace RALROZA.Common;

public interface IRequestBookResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
    byte[] BookShell { get; set; }
}
