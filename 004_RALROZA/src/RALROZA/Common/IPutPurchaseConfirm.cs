/*
 * Confirms a purchase identified by both a TransactionRef Guid and a TransactionId string, with
 * its receipt bytes.
 */
using System;

namespace RALROZA.Common;

public interface IPutPurchaseConfirm : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid TransactionRef { get; set; }
    String TransactionId { get; set; }
    Byte[] Receipt { get; set; }
}
