/*
 * Asks for chat titles with only a protocol id; the response gives a status and a get-only
 * sequence of IChatTitle.
 */
using RALROZA.Common;
using RALROZA.Common.Professor;
using System;
using System.Collections.Generic;

namespace Common.Communication
{
    public interface IGetChatTitlesRequest : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }
    }

    public interface IGetChatTitlesResponse
    {
        StatusCode Status { get; set; }
        IEnumerable<IChatTitle> ChatTitles { get; }
    }
}
