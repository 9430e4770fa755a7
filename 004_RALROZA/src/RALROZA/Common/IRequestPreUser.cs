/*
 * Request carrying only a protocol id and publisher reference, with no session.
 */
using System;

namespace RALROZA.Common;

public interface IRequestPreUser : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid PublisherRef { get; set; }
}
