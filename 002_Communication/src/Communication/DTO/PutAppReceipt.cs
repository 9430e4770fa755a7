/*
 * A protobuf message that uploads an app receipt as raw bytes, together with the publisher
 * reference and numeric store id, for a protocol and session.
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
public class PutAppReceipt : IPutAppReceipt
{
    public PutAppReceipt() { }

    public PutAppReceipt(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, Byte[] appReceipt)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        PublisherRef = publisherRef;
        StoreId = storeId;
        AppReceipt = appReceipt;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid PublisherRef { get; set; }
    [ProtoMember(4)] public int StoreId { get; set; }
    /// <summary>
    /// The array reference is stored exactly as passed. A later change to the caller's array
    /// therefore changes what gets serialized.
    /// </summary>
    [ProtoMember(5)] public Byte[] AppReceipt { get; set; }
}
