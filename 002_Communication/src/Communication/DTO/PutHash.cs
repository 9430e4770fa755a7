/*
 * A protobuf message that sends a hash string for a protocol and session. The class only carries
 * the string and computes nothing.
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
public class PutHash : IPutHash
{
    public PutHash() { }

    public PutHash(int protocolId, Guid sessionRef, string hash)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        Hash = hash;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public string Hash { get; set; }
}
