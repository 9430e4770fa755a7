/*
 * Protobuf reply listing available publishers, along with a status, the echoed ProtocolId and
 * session, and a Timestamp.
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
public class RequestPublisherTitlesResponse : IRequestPublisherTitlesResponse
{
    public RequestPublisherTitlesResponse() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    [ProtoMember(4)] public DateTime Timestamp { get; set; }
    public IEnumerable<ISubscribedPublisherInfo> AvailablePublishers
    {
        get => _AvailablePublishers;
        // Filters to SubscribedPublisherInfo items and copies them into a new list, dropping other
        // implementations without error. Assigning null stores null and replaces the empty list
        // set by the initializer.
        set => _AvailablePublishers = value?.OfType<SubscribedPublisherInfo>().ToList();
    }
    [ProtoMember(5)] public List<SubscribedPublisherInfo> _AvailablePublishers { get; set; } = new List<SubscribedPublisherInfo>();
}
