/*
 * Reply to an activity upload with status, protocol id and session reference.
 */
using System;

namespace RALROZA.Common;

public interface IPutActivityResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
