/*
 * A protobuf message that names a transaction by its Guid reference for cancellation within a
 * session. The reply to PutPurchaseIntent carries a TransactionRef of the same type.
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
public class PutCancelIntent : IPutCancelIntent
{
    public PutCancelIntent() { }

    public PutCancelIntent(int protocolId, Guid sessionRef, Guid transactionRef)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        TransactionRef = transactionRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid TransactionRef { get; set; }
}
