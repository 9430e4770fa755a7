/*
 * Uploads a chunk of one version: StartRange and EndRange bound it, TableIds names the table, Rows
 * holds the ICorrelatedIds entries.
 */
using System;
using System.Collections.Generic;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutChunk : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    int StartRange { get; set; }
    int EndRange { get; set; }

    TableRef TableIds { get; set; }
    IEnumerable<ICorrelatedIds> Rows { get; set; }

}
