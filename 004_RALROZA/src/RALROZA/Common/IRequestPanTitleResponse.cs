/*
 * Returns Data bytes for the requested title and table, the same shape IPutPanTitle sends.
 */
using System;

namespace RALROZA.Common;

public interface IRequestPanTitleResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }

    Guid SessionRef { get; set; }
    Guid TitleRef { get; set; }
    TableRef TableIds { get; set; }

    Byte[] Data { get; set; }
}
