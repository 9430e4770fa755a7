/*
 * Request for the credit packs on offer, carrying a protocol id, a session Guid and a target
 * Marketplace under protobuf-net tags 1 to 3.
 */
using Common.Communication;
using Common.StoreFront;
using Models;
using ProtoBuf;
using RALROZA.Common;
using System;
using System.Collections.Generic;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetCreditPacks : IGetCreditPacks
    {
        public GetCreditPacks() { }

        public GetCreditPacks(Int32 protocolId, Guid sessionRef, Marketplace? targetMarketplace)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            // A null marketplace becomes default(Marketplace), because the property is not
            // nullable, and a receiver cannot tell that apart from an explicitly chosen default.
            TargetMarketplace = targetMarketplace.GetValueOrDefault();
        }


        #region Mandatory

        [ProtoMemberAttribute(1)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(3)]
        public Marketplace TargetMarketplace { get; set; }
        #endregion

    }
}
