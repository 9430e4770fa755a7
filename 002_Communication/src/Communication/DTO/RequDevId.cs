/*
 * Asks for a device identifier; the only field is ProtocolId, sent as member 1.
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
public class RequDevId : IRequestDevId
{
    public RequDevId() { }

    public RequDevId(int protocolId)
    {
        ProtocolId = protocolId;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
}
