/*
 * Access check request naming one title by Guid, within a protocol id and session.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IRequestAccessCheckRequest : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid TitleRef { get; set; }

        Guid SessionRef { get; set; }
    }
}
