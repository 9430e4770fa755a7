/*
 * Asks for access to a given title version within a session.
 */
using System;

namespace RALROZA.Common;

public interface IRequestAccess : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid TitleRef { get; set; }
    Guid VersionRef { get; set; }
}
