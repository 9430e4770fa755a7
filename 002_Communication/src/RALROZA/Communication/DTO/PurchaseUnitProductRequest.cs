/*
 * Protobuf request to buy a quantity of a unit product under a TransactionType, sent with protocol
 * id and session.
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
    public partial class PurchaseUnitProductRequest : IPurchaseUnitProductRequest
    {
        /// <summary>
        /// Parameterless creation goes through the four-argument constructor, so defaults come from
        /// there: zeros, an empty Guid and CasualSale.
        /// </summary>
        public PurchaseUnitProductRequest() : this(0, Guid.Empty,TransactionType.CasualSale,0 ) { }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }

        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public TransactionType TransactionType { get; set; }
        [ProtoMember(4)]
        public int Quantity { get; set; }
    }
}
