/*
 * Access reply with status, the version reference and a long Notification value.
 */
using System;

namespace RALROZA.Common;

public interface IRequestAccessResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
    long Notification { get; set; }
}
