/*
 * Requests a file of one version, picked by an integer Selector.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IRequestFile : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
    int Selector { get; set; }
}
