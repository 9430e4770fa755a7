/*
 * Terminal request to check access to a title, given as the protocol id, the title Guid and the
 * session reference.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Common.Product;

namespace Communication.DTO;

[ProtoContract]
public class RequAccessCheck : IRequestAccessCheckRequest, ITerminalRequest
{
    public RequAccessCheck() { }

    /// <summary>
    /// The title comes before the session in the parameters. Both are Guids, so swapping them
    /// compiles without error.
    /// </summary>
    public RequAccessCheck(int protocolId, Guid titleRef, Guid sessionRef)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        TitleRef    = titleRef;
    }

    [ProtoMember(1)] public int   ProtocolId { get; set; }
    [ProtoMember(2)] public Guid TitleRef { get; set; }
    [ProtoMember(3)] public Guid  SessionRef { get; set; }
}
