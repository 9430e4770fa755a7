/*
 * Request for a single store listing identified by StoreListingRef, together with a protocol id
 * and a session Guid at protobuf-net tags 1 to 3.
 */
using Common.Communication;
using Models;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetStoreListing : IGetStoreListing
    {
        public GetStoreListing() { }

        /// <summary>
        /// The listing reference comes first, matching its tag 1, rather than the protocol-first
        /// order that the other requests use.
        /// </summary>
        public GetStoreListing(Guid storeListingRef, Int32 protocolId, Guid sessionRef)
        {
            StoreListingRef = storeListingRef;
            ProtocolId = protocolId;
            SessionRef = sessionRef;
        }

        #region Mandatory
        [ProtoMemberAttribute(1)]
        public Guid StoreListingRef { get; set; }
        [ProtoMemberAttribute(2)]
        public Int32 ProtocolId { get; set; }
        [ProtoMemberAttribute(3)]
        public Guid SessionRef { get; set; }
        #endregion
    }
}
