/*
 * Terminal request to register an offline package for a target user, identified by a 64-bit user
 * id, along with the protocol id and the session reference.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO;

[ProtoContract]
public class RegisterOfflinePackageReq : IRegisterOfflinePackageReq, IRequestPattern, ITerminalRequest
{
    public RegisterOfflinePackageReq() { }

    public RegisterOfflinePackageReq(IRegisterOfflinePackageReq offlinePackageReq)
    {
        ProtocolId = offlinePackageReq.ProtocolId;
        SessionRef = offlinePackageReq.SessionRef;
        UserId     = offlinePackageReq.UserId;
    }
    /// <summary>
    /// The targetUserId argument is stored in UserId, which goes on the wire as a 64-bit integer
    /// under tag 3.
    /// </summary>
    public RegisterOfflinePackageReq(int protocolId, Guid sessionRef, long targetUserId)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        UserId     = targetUserId;
    }

    [ProtoMember(1)] public int   ProtocolId { get; set; }
    [ProtoMember(2)] public Guid  SessionRef { get; set; }
    [ProtoMember(3)] public Int64 UserId     { get; set; }
}
