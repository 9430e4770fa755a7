/*
 * Uploads a log body for a publisher and flags whether it comes from a fatal crash.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutLog : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    string LogBody { get; set; }
    Guid PublisherRef { get; set; }
    Boolean IsFatalCrash { get; set; }

}
