/*
 * Requests a byte range of a version's data, chosen by Selector, StartingOffset and ByteCount, as
 * a protobuf-net message whose members 1 to 6 identify the fields on the wire.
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
public class RequDownload : IRequestDownload
{
    public RequDownload() { }

    /// <summary>
    /// Takes versionRef before sessionRef, unlike their wire order, so positional callers must
    /// follow this signature.
    /// </summary>
    public RequDownload(int protocolId, Guid versionRef, Guid sessionRef, Int32 selector, Int64 startingOffset, Int64 byteCount)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
        Selector = selector;
        StartingOffset = startingOffset;
        ByteCount = byteCount;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
    [ProtoMember(4)] public Int32 Selector { get; set; }
    /// <summary>
    /// Offset and count are 64-bit, so values above Int32.MaxValue, 2,147,483,647, fit without
    /// overflow.
    /// </summary>
    [ProtoMember(5)] public Int64 StartingOffset { get; set; }
    [ProtoMember(6)] public Int64 ByteCount { get; set; }
}
