/*
 * Requests a pre-user for a publisher, sending the protocol id and PublisherRef as members 1 and
 * 2.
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
public class RequPreUser : IRequestPreUser
{
    public RequPreUser() { }

    public RequPreUser(int protocolId, Guid publisherRef)
    {
        ProtocolId = protocolId;
        PublisherRef = publisherRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid PublisherRef { get; set; }
}
