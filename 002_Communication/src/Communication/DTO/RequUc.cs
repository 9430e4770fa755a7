/*
 * Protobuf request holding a ProtocolId, a session Guid, a version Guid and a LastSyncTime.
 * RequestUCDownload on the channel builds it and sends it as UC_DOWNLOAD_REQUEST.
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
public class RequUc : IRequestUCDownload
{
    public RequUc() { }

    /// <summary>
    /// Arguments come versionRef then sessionRef, the reverse of their tag order. Both are Guids,
    /// so nothing flags a swapped pair.
    /// </summary>
    public RequUc(int protocolId, Guid versionRef, Guid sessionRef, DateTime lastSyncTime)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
        LastSyncTime = lastSyncTime;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
    [ProtoMember(4)] public DateTime LastSyncTime { get; set; }
}
