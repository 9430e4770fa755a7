/*
 * Reply carrying spotlight store listings along with status, protocol id and session. The listings
 * are stored in a tagged List<StoreListingProductInfo> at tag 4, and StoreListings converts to and
 * from that list.
 */
using Common.Communication;
using Common.StoreFront;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetSpotlightProductsResponse : IGetSpotlightProductsResponse
    {
        public GetSpotlightProductsResponse() { }
        /// <summary>
        /// StoreListings is assigned through its setter, so a null argument gives an empty list
        /// rather than null.
        /// </summary>
        public GetSpotlightProductsResponse(StatusCode status, Int32 protocolId, Guid sessionRef,
                                            IEnumerable<IStoreListingProductInfo> storeListings)
        {
            Status = status;
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            StoreListings = storeListings;
        }

        #region Mandatory
        [ProtoMember(1)]
        public StatusCode Status { get; set; }

        [ProtoMemberAttribute(2)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(3)]
        public Guid SessionRef { get; set; }

        public IEnumerable<IStoreListingProductInfo> StoreListings
        {
            // Returns null only while _StoreListings is null, as on a default-constructed instance
            // before any assignment.
            get => _StoreListings == null ? null : _StoreListings.OfType<IStoreListingProductInfo>();
            // Items that are not StoreListingProductInfo are dropped, so the stored count can be
            // lower than the count passed in.
            set => _StoreListings = value == null ? new List<StoreListingProductInfo>() : value.OfType<StoreListingProductInfo>().ToList();
        }

        [ProtoMember(4)]
        public List<StoreListingProductInfo> _StoreListings { get; set; }
        #endregion
    }
}
