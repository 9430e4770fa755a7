/*
 * Status reply to a hash upload, with protocol id and session.
 */
using System;

namespace RALROZA.Common;

public interface IPutHashResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
