/*
 * Protobuf response to a product purchase that reports a StatusCode and echoes the protocol id and
 * session reference.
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
    public class PurchaseProductResponse : IPurchaseProductResponse
    {
        public PurchaseProductResponse() { }
        /// <summary>
        /// The parameterless constructor serves deserialization, and this one builds a reply in one
        /// call.
        /// </summary>
        public PurchaseProductResponse(StatusCode status, int protocolId, Guid sessionRef)
        {
            this.Status = status;
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
        }

        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public int ProtocolId { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
    }
}
