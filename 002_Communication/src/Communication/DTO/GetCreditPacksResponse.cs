/*
 * Reply listing credit packs along with status, protocol id, session and a notification value.
 * Only the concrete List<CreditPack> is tagged for protobuf-net, and CreditPacks is the interface
 * view that converts to and from it.
 */
using Common.Communication;
using Common.StoreFront;
using Models;
using ProtoBuf;
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetCreditPacksResponse : IGetCreditPacksResponse
    {
        public GetCreditPacksResponse() { }

        public GetCreditPacksResponse(StatusCode status, Int32 protocolId, Guid sessionRef, long notification, IEnumerable<ICreditPack> creditPacks)
        {
            Status = status;
            SessionRef = sessionRef;
            ProtocolId = protocolId;
            Notification = notification;
            CreditPacks = creditPacks;
        }

        public IEnumerable<ICreditPack> CreditPacks
        {
            get
            {
                // This is a lazy OfType view over the stored list, so a default-constructed
                // instance returns null until something is assigned.
                return _CreditPacks != null ? _CreditPacks.OfType<ICreditPack>() : null;
            }
            set
            {
                // Null becomes an empty list, and otherwise only CreditPack instances are kept, so
                // passing three packs, one of them another ICreditPack class, stores two.
                _CreditPacks = value == null ? new List<CreditPack>() : value.OfType<CreditPack>().ToList();
            }
        }

        #region Mandatory

        /// <summary>
        /// This is tag 1 on the wire, and setting it directly skips the null-to-empty and type
        /// filtering that CreditPacks applies.
        /// </summary>
        [ProtoMemberAttribute(1)]
        public List<CreditPack> _CreditPacks { get; set; }

        [ProtoMemberAttribute(2)]
        public StatusCode Status { get; set; }

        [ProtoMemberAttribute(3)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(4)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(5)]
        public long Notification { get; set; }

        #endregion

    }
}
