/*
 * Status for one receipt transaction, keyed by transaction id and product id.
 */
using System;

namespace RALROZA.Common;

public interface IReceiptError {
    String TransactionId { get; set; }
    String ProductId { get; set; }
    StatusCode Status { get; set; }
}
