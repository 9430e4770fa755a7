/*
 * Protobuf request carrying session and publisher Guids plus a Batch byte array. The constructor
 * fills all four tagged members in tag order.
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
public class RequestNextNPublisherTitles : IRequestNextNPublisherTitles
{
    public RequestNextNPublisherTitles() { }

    public RequestNextNPublisherTitles(int protocolId, Guid sessionRef, Guid publisherRef, Byte[] batch)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        PublisherRef = publisherRef;
        Batch = batch;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid PublisherRef { get; set; }
    /// <summary>
    /// Batch may be null, and protobuf-net writes no field for a null member, so the receiver sees
    /// it as absent.
    /// </summary>
    [ProtoMember(4)] public Byte[] Batch { get; set; }
}
