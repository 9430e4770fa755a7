/*
 * Asks for migratable rows for one version in a session, sending the protocol id, session and
 * version as members 1 to 3.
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
public class RequMigratableUc : IRequestMigratableUCDownload
{
    public RequMigratableUc() { }

    /// <summary>
    /// Takes versionRef before sessionRef, the reverse of their wire order.
    /// </summary>
    public RequMigratableUc(int protocolId, Guid versionRef, Guid sessionRef)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
}
