/*
 * Requests a chunk of rows for a version, bounded by StartRange and EndRange and scoped by a
 * TableRef, as a protobuf-net message with members 1 to 6.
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
public class RequCh : IRequestChunk
{
    public RequCh() { }

    /// <summary>
    /// endRange comes before startRange, so new RequCh(p, v, s, 200, 100, t) gives StartRange 100
    /// and EndRange 200.
    /// </summary>
    public RequCh(int protocolId, Guid versionRef, Guid sessionRef, int endRange, int startRange, TableRef tableIds)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
        EndRange = endRange;
        StartRange = startRange;
        TableIds = tableIds;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
    [ProtoMember(4)] public int StartRange { get; set; }
    [ProtoMember(5)] public int EndRange { get; set; }
    [ProtoMember(6)] public TableRef TableIds { get; set; }
}
