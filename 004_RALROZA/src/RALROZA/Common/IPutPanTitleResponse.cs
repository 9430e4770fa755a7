/*
 * Reply naming the same title and table as IPutPanTitle, without the data bytes.
 */
using System;

namespace RALROZA.Common;

public interface IPutPanTitleResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid TitleRef { get; set; }
    TableRef TableIds { get; set; }

}
