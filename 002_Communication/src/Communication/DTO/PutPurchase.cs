/*
 * A protobuf record of a store purchase for a session and publisher. It holds the numeric store
 * id, the transaction id, the master and product codes, price, locale, quantity, start and end
 * dates, and the raw receipt bytes. Each value is stored as given, and no cross-field check is
 * made, for example that StartDate precedes EndDate.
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
public class PutPurchase : IPutPurchase
{
    public PutPurchase() { }

    /// <summary>
    /// There are thirteen arguments, assigned by name, and their order matches the tag order 1 to
    /// 13 exactly.
    /// </summary>
    public PutPurchase(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, String transactionId, String masterCode, String productCode, float price, String locale, int quantity, DateTime startDate, DateTime endDate, Byte[] receipt)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        PublisherRef = publisherRef;
        StoreId = storeId;
        TransactionId = transactionId;
        MasterCode = masterCode;
        ProductCode = productCode;
        Price = price;
        Locale = locale;
        Quantity = quantity;
        StartDate = startDate;
        EndDate = endDate;
        Receipt = receipt;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid PublisherRef { get; set; }
    [ProtoMember(4)] public int StoreId { get; set; }
    [ProtoMember(5)] public String TransactionId { get; set; }
    [ProtoMember(6)] public String MasterCode { get; set; }
    [ProtoMember(7)] public String ProductCode { get; set; }
    /// <summary>
    /// Price is a single-precision float, so a decimal amount such as 0.1 is stored only
    /// approximately.
    /// </summary>
    [ProtoMember(8)] public float Price { get; set; }
    [ProtoMember(9)] public String Locale { get; set; }
    [ProtoMember(10)] public int Quantity { get; set; }
    [ProtoMember(11)] public DateTime StartDate { get; set; }
    [ProtoMember(12)] public DateTime EndDate { get; set; }
    [ProtoMember(13)] public Byte[] Receipt { get; set; }
}
