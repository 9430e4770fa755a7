/*
 * A protobuf message that uploads table shell data as a byte array for one version within a
 * protocol and session.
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
public class PutTableShells : IPutTableShells
{
    public PutTableShells() { }

    /// <summary>
    /// versionRef comes before sessionRef in the arguments, while SessionRef has tag 2 and
    /// VersionRef tag 3.
    /// </summary>
    public PutTableShells(int protocolId, Guid versionRef, Guid sessionRef, byte[] data)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
        Data = data;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
    [ProtoMember(4)] public byte[] Data { get; set; }
}
