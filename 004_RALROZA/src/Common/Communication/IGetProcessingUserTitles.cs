/*
 * Terminal request identified only by a protocol id and a session reference.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IGetProcessingUserTitles : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }
}
