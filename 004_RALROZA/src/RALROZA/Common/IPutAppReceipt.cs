/*
 * Carries the receipt as raw bytes together with the publisher Guid and numeric StoreId it applies
 * to.
 */
using System;

namespace RALROZA.Common;

public interface IPutAppReceipt : ITerminalRequest {// sends an app receipt
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid PublisherRef { get; set; }
    int StoreId { get; set; }
    Byte[] AppReceipt { get; set; }
}
