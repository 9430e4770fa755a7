/*
 * Protobuf request naming a session plus a starting and a resulting version; UpdateRequest sends
 * it as UPDATE_DIFF_REQUEST. The constructor's argument order matches tag order 1 to 4.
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
public class RequUpdate : IRequestUpdate
{
    /// <summary>
    /// The parameterless constructor gives protobuf-net a way to create the instance when
    /// deserializing.
    /// </summary>
    public RequUpdate() { }

    public RequUpdate(int protocolId, Guid sessionRef, Guid startingVersionRef, Guid resultingVersionRef)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        StartingVersionRef = startingVersionRef;
        ResultingVersionRef = resultingVersionRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid StartingVersionRef { get; set; }
    [ProtoMember(4)] public Guid ResultingVersionRef { get; set; }
}
