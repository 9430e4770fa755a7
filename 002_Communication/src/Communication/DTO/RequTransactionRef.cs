/*
 * Requests a transaction reference for a product code at a store and publisher within a session,
 * as a protobuf-net message with members 1 to 5.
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
public class RequTransactionRef : IRequestTransactionRef
{
    public RequTransactionRef() { }

    /// <summary>
    /// The parameters follow the wire order, protocol id through product code.
    /// </summary>
    public RequTransactionRef(int protocolId, Guid sessionRef, int storeId, Guid publisherRef, String productCode)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        StoreId = storeId;
        PublisherRef = publisherRef;
        ProductCode = productCode;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    /// <summary>
    /// StoreId is a plain int; the message itself does not check its range.
    /// </summary>
    [ProtoMember(3)] public int StoreId { get; set; }
    [ProtoMember(4)] public Guid PublisherRef { get; set; }
    [ProtoMember(5)] public String ProductCode { get; set; }
}
