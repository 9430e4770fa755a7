/*
 * Announces intent to buy a product code from a publisher through a store id.
 */
using System;

namespace RALROZA.Common;

public interface IPutPurchaseIntent : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid PublisherRef { get; set; }
    int StoreId { get; set; }
    String ProductCode { get; set; }
}
