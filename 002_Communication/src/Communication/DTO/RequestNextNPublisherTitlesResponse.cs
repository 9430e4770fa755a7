/*
 * Protobuf reply with a status, the echoed ProtocolId and session, a Timestamp, one publisher
 * record and a TotalTitles count.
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
public class RequestNextNPublisherTitlesResponse : IRequestNextNPublisherTitlesResponse
{
    public RequestNextNPublisherTitlesResponse() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    [ProtoMember(4)] public DateTime Timestamp { get; set; }
    public ISubscribedPublisherInfo Publisher
    {
        get => _Publisher;
        // The as cast turns any ISubscribedPublisherInfo that is not a SubscribedPublisherInfo
        // into null. Only _Publisher, under tag 5, is serialized.
        set => _Publisher = value as SubscribedPublisherInfo;
    }
    [ProtoMember(5)] public SubscribedPublisherInfo _Publisher { get; set; }
    [ProtoMember(6)] public int TotalTitles { get; set; }
}
