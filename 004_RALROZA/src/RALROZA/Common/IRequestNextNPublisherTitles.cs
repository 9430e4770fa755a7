/*
 * Asks for a publisher's next titles, with the batch given as raw bytes.
 */
using System;

namespace RALROZA.Common;

public interface IRequestNextNPublisherTitles : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid PublisherRef { get; set; }
    Byte[] Batch { get; set; }
}
