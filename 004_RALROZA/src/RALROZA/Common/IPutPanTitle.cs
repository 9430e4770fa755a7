/*
 * Sends raw Data bytes for one title and table within a session.
 */
using System;

namespace RALROZA.Common;

public interface IPutPanTitle : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid TitleRef { get; set; }
    TableRef TableIds { get; set; }
    Byte[] Data { get; set; }

}
