/*
 * Returns the intent's publisher, store and product code with a TransactionRef, the Guid that
 * IPutPurchaseConfirm and IPutCancelIntent also carry.
 */
using System;

namespace RALROZA.Common;

public interface IPutPurchaseIntentResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid PublisherRef { get; set; }
    int StoreId { get; set; }
    string ProductCode { get; set; }
    Guid TransactionRef { get; set; }
}
