/*
 * Sends the byte array InstructionSet along with the starting and resulting version references it
 * is tied to, as a protobuf-net message whose members 1 to 5 identify the fields on the wire.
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
public class PutUpdate : IPutUpdate
{
    public PutUpdate() { }

    public PutUpdate(int protocolId, Guid sessionRef, Guid startingVersionRef, Guid resultingVersionRef, Byte[] instructionSet)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        StartingVersionRef = startingVersionRef;
        ResultingVersionRef = resultingVersionRef;
        InstructionSet = instructionSet;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid StartingVersionRef { get; set; }
    [ProtoMember(4)] public Guid ResultingVersionRef { get; set; }
    /// <summary>
    /// The array reference is stored as given, so changes the caller makes to it before
    /// serialization show up in the message.
    /// </summary>
    [ProtoMember(5)] public Byte[] InstructionSet { get; set; }
}
