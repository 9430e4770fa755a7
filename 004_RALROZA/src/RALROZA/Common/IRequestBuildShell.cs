/*
 * Asks for a shell build for one version within a session.
 */
using System;

namespace RALROZA.Common;

public interface IRequestBuildShell : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
}
