/*
 * Reply carrying one store listing along with status, protocol id and session, where the listing
 * is serialized as a concrete StoreListingComm at tag 4 behind the interface property
 * StoreListing.
 */
using Common.Communication;
using Common.StoreFront;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetStoreListingResponse : IGetStoreListingResponse
    {
        public GetStoreListingResponse(StatusCode status, Int32 protocolId, Guid sessionRef, IStoreListingComm storeListing)
        {
            Status = status;
            SessionRef = sessionRef;
            ProtocolId = protocolId;
            StoreListing = storeListing;
        }

        public GetStoreListingResponse() { }

        #region Mandatory
        [ProtoMemberAttribute(1)]
        public StatusCode Status { get; set; }

        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(3)]
        public Int32 ProtocolId { get; set; }

        [ProtoMember(4)]
        public StoreListingComm _StoreListing { get; set; }
        /// <summary>
        /// Assigning null stores a new StoreListingComm, and assigning any IStoreListingComm of
        /// another class stores null through the as cast, and because the constructor uses this
        /// setter both rules apply there too.
        /// </summary>
        public IStoreListingComm StoreListing { get { return _StoreListing != null ? (IStoreListingComm)_StoreListing : null; } set { _StoreListing = value == null ? new StoreListingComm() : value as StoreListingComm; } }
        #endregion
    }
}
