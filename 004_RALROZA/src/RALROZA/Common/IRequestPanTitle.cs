/*
 * Asks for the data of one title and table within a session.
 */
using System;

namespace RALROZA.Common;

public interface IRequestPanTitle : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid TitleRef { get; set; }
    TableRef TableIds { get; set; }
}
