using RALROZA.Common;
using RALROZA.Common.Communication;
using RALROZA.Common.Utility;
using RALROZA.Model;
using ProtoBuf;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RALROZA.Communication.DTO
{
    /// <summary>
    /// None of these properties carry ProtoMember, so this message serializes with no fields and
    /// Status, ProtocolId and SessionRef arrive as defaults.
    /// </summary>
    [ProtoContract]
    public class PurchaseProductResponse : IPurchaseProductResponse
    {
        public PurchaseProductResponse() { }
        public PurchaseProductResponse(StatusCode status, int protocolId, Guid sessionRef)
        {
            this.Status = status;
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
        }

        public StatusCode Status { get; set; }
        public int ProtocolId { get; set; }
        public Guid SessionRef { get; set; }
    }
}
