using System;
using System.Collections.Generic;

namespace RALROZA.Common;

/// <summary>
/// Communication Data structure for saving Title Activity
/// </summary>
public interface IPutActivity : ITerminalRequest {
    /// <summary>
    /// Each entry is one title activity record to be saved.
    /// </summary>
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    IEnumerable<ITitleActivity> Activity { get; set; }
}
