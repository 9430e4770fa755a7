/*
 * Requests the details of a transaction, sending the protocol id and TransactionRef as members 1
 * and 2.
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
public class RequTransactionDetails : IRequestTransactionDetails
{
    public RequTransactionDetails() { }

    public RequTransactionDetails(int protocolId, Guid transactionRef)
    {
        ProtocolId = protocolId;
        TransactionRef = transactionRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid TransactionRef { get; set; }
}
