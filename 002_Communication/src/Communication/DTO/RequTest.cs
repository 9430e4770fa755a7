/*
 * Sends a test request carrying only the protocol id and session, as members 1 and 2.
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
public class RequTest : IRequestTest
{
    public RequTest() { }

    public RequTest(int protocolId, Guid sessionRef)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
}
