/*
 * Reply with store listing products and a separate ProductCount, plus status, protocol id and
 * session. The products travel as a tagged concrete list at tag 4 and are exposed through
 * StoreProductInfos.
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
    public class GetStoreListingProductsResponse : IGetStoreListingProductsResponse
    {
        public GetStoreListingProductsResponse(StatusCode status, Int32 protocolId, Guid sessionRef,
                                                   IEnumerable<IStoreListingProductInfo> productInfos, Int32 productCount)
        {
            Status = status;
            SessionRef = sessionRef;
            ProtocolId = protocolId;
            StoreProductInfos = productInfos;
            ProductCount = productCount;
        }

        public GetStoreListingProductsResponse() { }

        #region Mandatory
        [ProtoMemberAttribute(1)]
        public StatusCode Status { get; set; }

        /// <summary>
        /// SessionRef is tag 2 and ProtocolId is tag 3 here, the reverse of
        /// GetSpotlightProductsResponse, so each peer must match these tags and not the sibling's
        /// layout.
        /// </summary>
        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(3)]
        public Int32 ProtocolId { get; set; }

        public IEnumerable<IStoreListingProductInfo> StoreProductInfos
        {
            get => _StoreProductInfos == null ? null : _StoreProductInfos.OfType<IStoreListingProductInfo>();
            // Null becomes an empty list and non-StoreListingProductInfo items are dropped, and
            // this class does not keep ProductCount in step with the list.
            set => _StoreProductInfos = value == null ? new List<StoreListingProductInfo>() : value.OfType<StoreListingProductInfo>().ToList();
        }

        [ProtoMember(4)]
        public List<StoreListingProductInfo> _StoreProductInfos { get; set; }

        [ProtoMember(5)]
        public Int32 ProductCount { get; set; }
        #endregion
    }
}
