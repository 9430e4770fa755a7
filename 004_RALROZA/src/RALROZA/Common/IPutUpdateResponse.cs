/*
 * Carries the same two version references as IPutUpdate, without the instruction bytes.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutUpdateResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid StartingVersionRef { get; set; }
    Guid ResultingVersionRef { get; set; }
}
