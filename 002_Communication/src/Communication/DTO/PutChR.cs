/*
 * A protobuf reply to a chunk upload. Besides status, protocol and session, it repeats the chunk's
 * version, start and end range and table ids.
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
public class PutChR : IPutChunkResponse
{
    public PutChR() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    [ProtoMember(4)] public Guid VersionRef { get; set; }
    [ProtoMember(5)] public int StartRange { get; set; }
    [ProtoMember(6)] public int EndRange { get; set; }
    [ProtoMember(7)] public TableRef TableIds { get; set; }
}
