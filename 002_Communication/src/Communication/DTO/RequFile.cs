/*
 * Requests a file for a version, picked by the integer Selector, together with the protocol and
 * session identifiers, under members 1 to 4.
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
public class RequFile : IRequestFile
{
    public RequFile() { }

    /// <summary>
    /// Takes versionRef before sessionRef, the reverse of their wire order.
    /// </summary>
    public RequFile(int protocolId, Guid versionRef, Guid sessionRef, int selector)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
        Selector = selector;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
    [ProtoMember(4)] public int Selector { get; set; }
}
