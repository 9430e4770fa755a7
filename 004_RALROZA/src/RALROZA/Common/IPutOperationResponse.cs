/*
 * Status, protocol id and session reference returned for an operation report.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutOperationResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
}
