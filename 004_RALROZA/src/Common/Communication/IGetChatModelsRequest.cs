/*
 * Asks for chat models with only a protocol id; the response exposes a status and a get-only
 * sequence of IChatModel.
 */
using RALROZA.Common;
using RALROZA.Common.Professor;
using System;
using System.Collections.Generic;

namespace Common.Communication
{
    public interface IGetChatModelsRequest : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }
    }

    public interface IGetChatModelsResponse
    {
        StatusCode Status { get; set; }
        IEnumerable<IChatModel> ChatModels { get; }
    }
}
