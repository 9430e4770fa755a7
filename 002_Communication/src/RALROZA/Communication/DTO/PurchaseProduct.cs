/*
 * Protobuf request to buy a store listing under a chosen term, optionally with a sale and an
 * affiliate code, sent with the caller's protocol id and session.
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
    public class PurchaseProduct : IPurchaseProduct
    {
        public PurchaseProduct() { }
        /// <summary>
        /// storeTermRef is stored as StoreListingTermRef, not under its own name. The sale
        /// reference and affiliate code id are the only optional inputs and stay null when absent.
        /// </summary>
        public PurchaseProduct(int protocolId, Guid sessionRef, Guid storeTermRef, Guid? storeTermSaleRef,Guid storeListingRef,long? affiliateCodeId)
        {
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
            this.StoreListingTermRef = storeTermRef;
            this.StoreListingTermSaleRef = storeTermSaleRef;
            this.StoreListingRef = storeListingRef;
            this.AffiliateCodeId = affiliateCodeId;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid StoreListingTermRef { get; set; }
        [ProtoMember(4)]
        public Guid? StoreListingTermSaleRef { get; set; }
        [ProtoMember(5)]
        public Guid StoreListingRef { get; set; }
        [ProtoMember(6)]
        public long? AffiliateCodeId { get; set; }
    }
}
