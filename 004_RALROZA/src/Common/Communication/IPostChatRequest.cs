/*
 * Terminal chat request: a protocol id and a read-only IChatRequest from the Professor namespace.
 */
using RALROZA.Common;
using RALROZA.Common.Professor;

namespace Common.Communication
{
    public interface IPostChatRequest : ITerminalRequest
    {
        int ProtocolId { get; set; }

        IChatRequest ChatRequest { get; }
    }
}
