/*
 * Sends table shell data as one byte array for a version within a session.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutTableShells : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    byte[] Data { get; set; }
}
