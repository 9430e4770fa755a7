/*
 * Returns a device id as a Guid with status and protocol id.
 */
using System;

namespace RALROZA.Common;

public interface IRequestDevIdResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }

    Guid DeviceId { get; set; }
}
