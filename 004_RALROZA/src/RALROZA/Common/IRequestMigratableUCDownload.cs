/*
 * Asks for the migratable UC rows of one version within a session.
 */
using System;

namespace RALROZA.Common;

public interface IRequestMigratableUCDownload : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }
}
