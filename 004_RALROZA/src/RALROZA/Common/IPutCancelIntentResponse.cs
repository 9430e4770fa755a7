/*
 * Reply to a cancel intent with status, protocol id and session reference.
 */
using System;

namespace RALROZA.Common;

public interface IPutCancelIntentResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
