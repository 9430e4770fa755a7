/*
 * Records a purchase: publisher and store id, transaction id, master and product codes, price as a
 * float, locale, quantity, start and end dates, and the raw receipt bytes.
 */
using System;

namespace RALROZA.Common;

public interface IPutPurchase : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }

    Guid PublisherRef { get; set; }
    int StoreId { get; set; }
    String TransactionId { get; set; }
    String MasterCode { get; set; }
    String ProductCode { get; set; }
    float Price { get; set; }
    String Locale { get; set; }
    int Quantity { get; set; }
    DateTime StartDate { get; set; }
    DateTime EndDate { get; set; }
    Byte[] Receipt { get; set; }
}
