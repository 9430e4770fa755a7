/*
 * Requests ByteCount bytes from StartingOffset of the item chosen by Selector for one version,
 * both counts as 64-bit values.
 */
using System;

namespace RALROZA.Common;

public interface IRequestDownload : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    Int32 Selector { get; set; }

    Int64 StartingOffset { get; set; }

    Int64 ByteCount { get; set; }
}
