/*
 * Request for a batch of store listing products, carrying an ObdevexAction, a batch size, an
 * index, an optional publisher id, a sorting and filter text alongside protocol id and session,
 * under protobuf-net tags 1 to 8.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetStoreListingProducts : IGetStoreListingProducts
    {

        public GetStoreListingProducts() { }

        /// <summary>
        /// The protocol argument becomes ProtocolId, and nothing is validated, so a zero or
        /// negative batchSize or index and a null filter are sent unchanged.
        /// </summary>
        public GetStoreListingProducts(Int32 protocol, Guid sessionRef, ObdevexAction action,
                                       Int32 batchSize, Int32 index, Int64? publisherId, StorefrontSorting sorting, string filter)
        {
            ProtocolId = protocol;
            SessionRef = sessionRef;
            Action = action;
            BatchSize = batchSize;
            Index = index;
            PublisherId = publisherId;
            Sorting = sorting;
            Filter = filter;
        }

        #region Mandatory

        [ProtoMemberAttribute(1)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(3)]
        public ObdevexAction Action { get; set; }

        [ProtoMemberAttribute(4)]
        public Int32 BatchSize { get; set; }

        [ProtoMemberAttribute(5)]
        public Int32 Index { get; set; }

        /// <summary>
        /// Left null when no publisher is given, and no default is put in its place.
        /// </summary>
        [ProtoMemberAttribute(6)]
        public Int64? PublisherId { get; set; }

        [ProtoMemberAttribute(7)]
        public StorefrontSorting Sorting { get; set; }

        [ProtoMemberAttribute(8)]
        public string Filter { get; set; }
        #endregion

    }
}
