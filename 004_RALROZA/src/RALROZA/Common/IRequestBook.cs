/*
 * Requests the book for one version within a session.
 */
using System;

namespace RALROZA.Common;

public interface IRequestBook : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
}
