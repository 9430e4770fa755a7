using System;

namespace RALROZA.Common;

/// <summary>
/// Base for requests that carry a protocol id and a session.
/// </summary>
public interface IRequestPattern : ITerminalRequest { // while this is situated above soap, beyond the communications structures,
                                                       // it is still used to best fit the needs of the protocol.
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
