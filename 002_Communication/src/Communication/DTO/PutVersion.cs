/*
 * Carries the data for a version put as a protobuf-net request: references to the version and its
 * title, a name, effective dates, a 16-bit status, a metadata byte array and the protocol and
 * session identifiers, tagged 1 to 9.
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
public class PutVersion : IPutVersion
{
    public PutVersion() { }

    /// <summary>
    /// Leaves EffectiveStartDate and EffectiveEndDate at default(DateTime), which is
    /// DateTime.MinValue, unless they are set afterwards.
    /// </summary>
    public PutVersion(int protocolId, Guid sessionRef, Guid versionRef, Guid titleRef, String name, Int16 versionStatus, Byte[] metaData)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        VersionRef = versionRef;
        TitleRef = titleRef;
        Name = name;
        VersionStatus = versionStatus;
        MetaData = metaData;
    }

    [ProtoMember(1)] public Guid VersionRef { get; set; }
    [ProtoMember(2)] public Guid TitleRef { get; set; }
    [ProtoMember(3)] public String Name { get; set; }
    [ProtoMember(4)] public DateTime EffectiveStartDate { get; set; }
    [ProtoMember(5)] public DateTime EffectiveEndDate { get; set; }
    /// <summary>
    /// A plain Int16 rather than an enum, so any short value is accepted and sent as is.
    /// </summary>
    [ProtoMember(6)] public Int16 VersionStatus { get; set; }
    [ProtoMember(7)] public Byte[] MetaData { get; set; }
    [ProtoMember(8)] public int ProtocolId { get; set; }
    [ProtoMember(9)] public Guid SessionRef { get; set; }
}
