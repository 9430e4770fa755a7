using System;
using System.Collections.Generic;

namespace RALROZA.Common;

/// <summary>
/// Result of submitting an app receipt.
/// </summary>
public interface IPutAppReceiptResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    /// <summary>
    /// An empty list means every transaction in the receipt was accepted.
    /// </summary>
    IEnumerable<IReceiptError> ReceiptErrors { get; set; } // if a transaction was an error, this should be populated with
                                                           // the list of receipts.  If the receipt is not in this list, then it was accepted.

}
