/*
 * Protobuf response to a unit product purchase with status, protocol id and session reference.
 */
using ProtoBuf;
using RALROZA.Common;
using Common.Communication;
using Common.Utility;
using RALROZA.Model;
using RALROZA.Utility;
using System;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public partial class PurchaseUnitProductResponse : IPurchaseUnitProductResponse
    {
        /// <summary>
        /// A parameterless instance starts as Success with protocol id -1 and an empty session, so
        /// an unset Status still reads Success.
        /// </summary>
        public PurchaseUnitProductResponse() : this(StatusCode.Success, -1, Guid.Empty) { }
        [ProtoMember(1)]
        public StatusCode Status { get; set; }

        [ProtoMember(2)]
        public int ProtocolId { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
    }
}
