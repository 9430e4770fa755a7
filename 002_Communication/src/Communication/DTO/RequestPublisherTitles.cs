/*
 * Protobuf request for a publisher within a session that carries a LastRequestDate and a Language
 * string. The constructor sets all five tagged members in tag order.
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
public class RequestPublisherTitles : IRequestPublisherTitles
{
    public RequestPublisherTitles() { }

    public RequestPublisherTitles(int protocolId, Guid sessionRef, Guid publisherRef, DateTime lastRequestDate, string language)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        PublisherRef = publisherRef;
        LastRequestDate = lastRequestDate;
        Language = language;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid PublisherRef { get; set; }
    [ProtoMember(4)] public DateTime LastRequestDate { get; set; }
    /// <summary>
    /// Language is a plain string. When it is null, protobuf-net leaves it out of the payload
    /// rather than sending an empty value.
    /// </summary>
    [ProtoMember(5)] public string Language { get; set; }
}
