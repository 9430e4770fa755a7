/*
 * Protobuf request that opens a credit-pack purchase for a publisher in a given store, sent with
 * protocol id and session.
 */
using RALROZA.Common;
using Common.Communication;
using Common.Utility;
using RALROZA.Model;
using ProtoBuf;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PutCreditPurchaseIntent : IPutCreditPurchaseIntent
    {
        public PutCreditPurchaseIntent() { }
        /// <summary>
        /// All five fields come from the arguments. CreditPackId is a string id while StoreId is an
        /// int, and the parameterless path leaves CreditPackId null.
        /// </summary>
        public PutCreditPurchaseIntent(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, string creditPackId)
        {
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
            this.PublisherRef = publisherRef;
            this.StoreId = storeId;
            this.CreditPackId = creditPackId;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid PublisherRef { get; set; }
        [ProtoMember(4)]
        public int StoreId { get; set; }
        [ProtoMember(5)]
        public string CreditPackId { get; set; }
    }
}
