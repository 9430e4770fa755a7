/*
 * Request sending a hash string within a session.
 */
using System;

namespace RALROZA.Common;

public interface IPutHash : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    string Hash { get; set; }
}
