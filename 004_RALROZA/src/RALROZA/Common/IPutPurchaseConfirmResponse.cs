/*
 * Status reply to a purchase confirmation, with protocol id and session.
 */
using System;

namespace RALROZA.Common;

public interface IPutPurchaseConfirmResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
