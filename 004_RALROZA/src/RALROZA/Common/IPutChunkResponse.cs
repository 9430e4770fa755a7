/*
 * Carries the same version, range and table fields as IPutChunk, without the rows themselves.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutChunkResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    int StartRange { get; set; }
    int EndRange { get; set; }

    TableRef TableIds { get; set; }
}
