/*
 * Returns UC rows for a version split into new, modified and deleted sequences, the same three-way
 * split IPutUCUpload uses for uploads, plus status and a Notification value.
 */
using System;
using System.Collections.Generic;
using Common.Communication;

namespace RALROZA.Common;

public interface IRequestMigratableUCDownloadResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid VersionRef { get; set; }

    IEnumerable<IUCTableRows> NewRows { get; set; }
    IEnumerable<IUCTableRows> ModifiedRows { get; set; }
    IEnumerable<IUCTableRows> DeletedRows { get; set; }

    long Notification { get; set; }
}
