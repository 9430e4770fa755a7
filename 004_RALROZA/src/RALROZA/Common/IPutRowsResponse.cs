/*
 * Reply carrying the version, table and row ids of an IPutRows request, without the row contents.
 */
using System;
using System.Collections.Generic;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutRowsResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    IEnumerable<int> RowIds { get; set; }
    TableRef TableIds { get; set; }

}
