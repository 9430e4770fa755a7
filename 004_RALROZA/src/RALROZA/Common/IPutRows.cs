/*
 * Sends chosen rows of one table for a version, listing their ids in RowIds beside the
 * ICorrelatedIds entries in Rows.
 */
using System;
using System.Collections.Generic;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutRows : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
    TableRef TableIds { get; set; }

    IEnumerable<int> RowIds { get; set; }
    IEnumerable<ICorrelatedIds> Rows { get; set; }

}
