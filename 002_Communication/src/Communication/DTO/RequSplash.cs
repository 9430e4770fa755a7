/*
 * Requests splash data for a title within a session, with the protocol id, session and title under
 * members 1 to 3.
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
public class RequSplash : IRequestSplash
{
    public RequSplash() { }

    public RequSplash(int protocolId, Guid sessionRef, Guid titleRef)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        TitleRef = titleRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid TitleRef { get; set; }
}
