/*
 * Requests title data scoped by a TableRef for one title in a session, as a protobuf-net message
 * with members 1 to 4.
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
public class RequPanTitle : IRequestPanTitle
{
    public RequPanTitle() { }

    /// <summary>
    /// Takes titleRef before sessionRef, while on the wire SessionRef is 2 and TitleRef 3.
    /// </summary>
    public RequPanTitle(int protocolId, Guid titleRef, Guid sessionRef, TableRef tableIds)
    {
        ProtocolId = protocolId;
        TitleRef = titleRef;
        SessionRef = sessionRef;
        TableIds = tableIds;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid TitleRef { get; set; }
    [ProtoMember(4)] public TableRef TableIds { get; set; }
}
