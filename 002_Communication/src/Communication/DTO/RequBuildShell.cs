/*
 * Asks for a shell to be built for one version in a session, sending the protocol id, session and
 * version under ProtoMember numbers 1 to 3.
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
public class RequBuildShell : IRequestBuildShell
{
    public RequBuildShell() { }

    public RequBuildShell(int protocolId, Guid sessionRef, Guid versionRef)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        VersionRef = versionRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
}
