/*
 * Request for spotlight products, carrying a protocol id, a session Guid and an optional publisher
 * id at protobuf-net tags 1 to 3.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetSpotlightProducts : IGetSpotlightProducts
    {
        public GetSpotlightProducts() { }

        public GetSpotlightProducts(Int32 protocolId, Guid sessionRef, Int64? publisherId)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            PublisherId = publisherId;
        }

        #region Mandatory

        [ProtoMemberAttribute(1)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }

        /// <summary>
        /// Nullable and passed through as is, unlike the marketplace in GetCreditPacks, which is
        /// forced to a default value.
        /// </summary>
        [ProtoMemberAttribute(3)]
        public Int64? PublisherId { get; set; }
        #endregion
    }
}
