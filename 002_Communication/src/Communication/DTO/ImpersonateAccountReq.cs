/*
 * A protobuf request that names a user id and a device for a protocol and session. The full
 * constructor sets all four fields, and the parameterless one lets the serializer create
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;

namespace Communication.DTO;

[ProtoContract]
public class ImpersonateAccountReq : IImpersonateUserAccount
{
    public ImpersonateAccountReq() { }

    public ImpersonateAccountReq(int protocolId, Guid sessionRef, Guid deviceId, long userId)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        DeviceId = deviceId;
        UserId = userId;
    }

    /// <summary>
    /// The ProtoMember numbers, not the order of declaration or of constructor arguments, define
    /// the wire format. Renumbering a field breaks compatibility with data already written.
    /// </summary>
    [ProtoMember(1)] public Guid DeviceId { get; set; }
    [ProtoMember(2)] public long UserId { get; set; }
    [ProtoMember(3)] public int ProtocolId { get; set; }
    [ProtoMember(4)] public Guid SessionRef { get; set; }
}
