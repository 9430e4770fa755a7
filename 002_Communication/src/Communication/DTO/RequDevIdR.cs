/*
 * Returns a new DeviceId Guid with a status and the echoed ProtocolId, under ProtoMember numbers 1
 * to 3.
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
public class RequDevIdR : IRequestDevIdResponse
{
    public RequDevIdR() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid DeviceId { get; set; }
}
