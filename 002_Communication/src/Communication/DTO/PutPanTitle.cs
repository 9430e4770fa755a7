/*
 * A protobuf message that uploads one title's data as raw bytes, together with its table ids, for
 * a protocol and session.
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
public class PutPanTitle : IPutPanTitle
{
    public PutPanTitle() { }

    /// <summary>
    /// titleRef comes before sessionRef in the arguments but after it in the tag order (SessionRef
    /// is tag 2, TitleRef tag 3).
    /// </summary>
    public PutPanTitle(int protocolId, Guid titleRef, Guid sessionRef, TableRef tableIds, Byte[] data)
    {
        ProtocolId = protocolId;
        TitleRef = titleRef;
        SessionRef = sessionRef;
        TableIds = tableIds;
        Data = data;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid TitleRef { get; set; }
    [ProtoMember(4)] public TableRef TableIds { get; set; }
    [ProtoMember(5)] public Byte[] Data { get; set; }
}
