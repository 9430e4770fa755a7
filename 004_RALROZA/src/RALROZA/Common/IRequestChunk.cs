/*
 * Asks for one table's rows between StartRange and EndRange of a version; IRequestChunkResponse
 * carries those rows back.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IRequestChunk : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    int StartRange { get; set; }
    int EndRange { get; set; }

    TableRef TableIds { get; set; }
}
