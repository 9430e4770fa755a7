using System;
using System.Collections.Generic;
using Common.Utility;

namespace RALROZA.Common;

/// <summary>
/// IDisposable because it holds chunk rows; dispose it after use.
/// </summary>
public interface IRequestChunkResponse : IDisposable {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    int StartRange { get; set; }
    int EndRange { get; set; }

    TableRef TableIds { get; set; }

    // by adding data as the last parameter of the interface
    // we can not waste tons of time serializing the data into another container.
    IEnumerable<ICorrelatedIds> Rows { get; set; }
    /// <summary>
    /// Checksum string for the chunk, given as an MD5 value.
    /// </summary>
    String MD5Checksum { get; set; }
}
