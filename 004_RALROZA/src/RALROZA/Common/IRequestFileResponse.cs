/*
 * Reply carrying status, a Phrase and an ExpectedChecksum string for the requested version, and it
 * also implements ITerminalRequest.
 */
using System;

namespace RALROZA.Common;

public interface IRequestFileResponse : ITerminalRequest {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }

    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    string Phrase { get; set; }
    string ExpectedChecksum { get; set; }
}
