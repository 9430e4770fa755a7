/*
 * A protobuf message that confirms a purchase. It holds the transaction reference Guid, the
 * store's transaction id string, the receipt bytes and the numeric store id, for a protocol and
 * session.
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
public class PutPurchaseConfirm : IPutPurchaseConfirm
{
    public PutPurchaseConfirm() { }

    /// <summary>
    /// storeId is the fourth argument but tag 6, the last one. The tags, not the argument order,
    /// decide the wire layout.
    /// </summary>
    public PutPurchaseConfirm(int protocolId, Guid sessionRef, Guid transactionRef, int storeId, String transactionId, Byte[] receipt)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        TransactionRef = transactionRef;
        StoreId = storeId;
        TransactionId = transactionId;
        Receipt = receipt;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid TransactionRef { get; set; }
    [ProtoMember(4)] public String TransactionId { get; set; }
    [ProtoMember(5)] public Byte[] Receipt { get; set; }
    [ProtoMember(6)] public int StoreId { get; set; }
}
