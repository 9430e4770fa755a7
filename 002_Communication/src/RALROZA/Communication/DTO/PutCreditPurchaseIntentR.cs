/*
 * Protobuf response to a credit purchase intent. It echoes the request's protocol, session,
 * publisher, store and pack fields and adds a status, a payment intent id and a client secret
 * string.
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
    public class PutCreditPurchaseIntentR : IPutCreditPurchaseIntentResponse
    {
        public PutCreditPurchaseIntentR() { }
        /// <summary>
        /// Every field is set from its argument in field order. The parameterless constructor
        /// instead leaves PaymentIntentId, ClientSecret and CreditPackId null and Status at its
        /// default.
        /// </summary>
        public PutCreditPurchaseIntentR(StatusCode status, int protocolId, Guid sessionRef, Guid publisherRef, int storeId, string creditPackId,string paymentIntentId, string clientSecret)
        {
            this.Status= status;
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
            this.PublisherRef = publisherRef;
            this.StoreId = storeId;
            this.CreditPackId = creditPackId;
            this.PaymentIntentId = paymentIntentId;
            this.ClientSecret = clientSecret;
        }
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public int ProtocolId { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
        [ProtoMember(4)]
        public Guid PublisherRef { get; set; } 
        [ProtoMember(5)]
        public int StoreId { get; set; } 
        [ProtoMember(6)]
        public string CreditPackId { get; set; }
        /// <summary>
        /// This is the only member declared nullable, so readers should expect null here, for
        /// example after parameterless construction.
        /// </summary>
        [ProtoMember(7)]
        public string? PaymentIntentId { get; set; } = null;
        [ProtoMember(8)]
        public string ClientSecret { get; set; }
    }
}
