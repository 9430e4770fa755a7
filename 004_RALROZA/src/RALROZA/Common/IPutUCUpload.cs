using System;
using System.Collections.Generic;

namespace RALROZA.Common;

/// <summary>
/// Uploads user content changes split into new, modified and deleted rows.
/// </summary>
public interface IPutUCUpload : ITerminalRequest {
    int ProtocolId { get; set; }

    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    DateTime ServerTimeStamp { get; set; } // used to lazy load the new, updated, or deleted items. This Timestamp indicates
                                           // the time where the data was brought to client.

    IEnumerable<IUCTableRows> NewRows { get; set; }
    /// <summary>
    /// Keep the three lists apart, since each set is applied in its own way.
    /// </summary>
    IEnumerable<IUCTableRows> ModifiedRows { get; set; }
    IEnumerable<IUCTableRows> DeletedRows { get; set; }
}
