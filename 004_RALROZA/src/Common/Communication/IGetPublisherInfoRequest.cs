/*
 * Terminal request selecting one publisher by its numeric PublisherId, within a protocol id and
 * session.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetPublisherInfoRequest : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long PublisherId { get; set; }
    }
}
