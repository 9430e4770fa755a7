/*
 * Status, protocol id and session reference returned for a purchase.
 */
using System;

namespace RALROZA.Common;

public interface IPutPurchaseResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
