/*
 * Request naming, by TransactionRef, the transaction to cancel within a session.
 */
using System;

namespace RALROZA.Common;

public interface IPutCancelIntent : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid TransactionRef { get; set; }
}
