/*
 * Reply with a store balance, counts of title slots and savvy queries and their prices, plus
 * status, protocol id and session, all serialized by protobuf-net under tags 1 to 8.
 */
using Common.Communication;
using Common.StoreFront;
using Models;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetUserStoreBalanceResponse : IGetUserStoreBalanceResponse
    {

        public GetUserStoreBalanceResponse() { }

        /// <summary>
        /// Values are stored as given, and this class does not check that counts are non-negative
        /// or that Balance covers any price.
        /// </summary>
        public GetUserStoreBalanceResponse(StatusCode status, Int32 protocolId, Guid sessionRef,
                                           int balance, int titleSlots, int savvyQueries, int titleSlotPrice, int savvyQueryPrice)
        {
            Status = status;
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            Balance = balance;
            TitleSlots = titleSlots;
            SavvyQueries = savvyQueries;
            TitleSlotPrice = titleSlotPrice;
            SavvyQueryPrice = savvyQueryPrice;
        }

        #region Mandatory

        [ProtoMemberAttribute(1)]
        public StatusCode Status { get; set; }

        [ProtoMemberAttribute(2)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(3)]
        public Guid SessionRef { get; set; }

        /// <summary>
        /// Each amount is a plain Int32 sent as is, and this class does no arithmetic with them.
        /// </summary>
        [ProtoMemberAttribute(4)]
        public Int32 Balance { get; set; }

        [ProtoMemberAttribute(5)]
        public Int32 TitleSlots { get; set; }

        [ProtoMemberAttribute(6)]
        public Int32 SavvyQueries { get; set; }

        [ProtoMemberAttribute(7)]
        public Int32 TitleSlotPrice { get; set; }
        
        [ProtoMemberAttribute(8)]
        public Int32 SavvyQueryPrice { get; set; }
        #endregion

    }
}
