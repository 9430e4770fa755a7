/*
 * Answers a file request with a status, the echoed identifiers, and two strings, Phrase and
 * ExpectedChecksum, under members 5 and 6.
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
public class RequFileR : IRequestFileResponse
{
    public RequFileR() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    [ProtoMember(4)] public Guid VersionRef { get; set; }
    [ProtoMember(5)] public string Phrase { get; set; }
    [ProtoMember(6)] public string ExpectedChecksum { get; set; }
}
