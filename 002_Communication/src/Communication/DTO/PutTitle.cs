/*
 * Carries the data for a title put as a protobuf-net request: name, parent reference, status,
 * publication and expiration dates, a pack id, and the usual protocol and session identifiers.
 * Peers match fields by the ProtoMember numbers 1 to 8, so those numbers must stay as they are.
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
public class PutTitle : IPutTitleRequest
{
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor when it reads a
    /// message.
    /// </summary>
    public PutTitle() { }

    /// <summary>
    /// Sets every field except PublicationPackId, which stays 0 unless it is assigned afterwards
    /// through its property.
    /// </summary>
    public PutTitle(int protocolId, Guid sessionRef, String name, Guid parentRef, TitleStatus status, DateTime publicationDate, DateTime expirationDate)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        Name = name;
        ParentRef = parentRef;
        Status = status;
        PublicationDate = publicationDate;
        ExpirationDate = expirationDate;
    }

    [ProtoMember(1)] public String Name { get; set; }
    [ProtoMember(2)] public Guid ParentRef { get; set; }
    [ProtoMember(3)] public TitleStatus Status { get; set; }
    [ProtoMember(4)] public DateTime PublicationDate { get; set; }
    [ProtoMember(5)] public DateTime ExpirationDate { get; set; }
    [ProtoMember(6)] public long PublicationPackId { get; set; }
    [ProtoMember(7)] public int ProtocolId { get; set; }
    [ProtoMember(8)] public Guid SessionRef { get; set; }
}
