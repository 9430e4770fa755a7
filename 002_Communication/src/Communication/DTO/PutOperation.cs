/*
 * A protobuf message that reports a completed Operation value, with its arguments given as a JSON
 * string, for a protocol and session.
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
public class PutOperation : IPutOperation
{
    public PutOperation() { }

    public PutOperation(int protocolId, Guid sessionRef, Operation completedOp, string jsonArgs)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        CompletedOp = completedOp;
        JsonArgs = jsonArgs;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Operation CompletedOp { get; set; }
    /// <summary>
    /// The text is passed through as it is; nothing here parses or validates the JSON.
    /// </summary>
    [ProtoMember(4)] public string JsonArgs { get; set; }
}
