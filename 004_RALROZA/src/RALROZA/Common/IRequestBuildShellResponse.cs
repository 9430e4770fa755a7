/*
 * Status reply for a build shell request, naming the version concerned.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IRequestBuildShellResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
}
