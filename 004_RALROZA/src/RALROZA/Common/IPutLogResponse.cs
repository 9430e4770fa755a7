/*
 * Status, protocol id and session reference returned for a log upload.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutLogResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
