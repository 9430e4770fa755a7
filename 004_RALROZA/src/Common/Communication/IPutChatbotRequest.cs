/*
 * Plain request shape with a protocol id and a session reference; it does not extend
 * ITerminalRequest.
 */
using System;

namespace Common.Communication
{
    public interface IPutChatbotRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }
}
