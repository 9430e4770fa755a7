/*
 * Reports a completed Operation, with its arguments passed as one JSON string.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutOperation : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Operation CompletedOp { get; set; }
    string JsonArgs { get; set; }
}
