/*
 * Protobuf reply to an affiliate code check: a status, a notification value, and an optional code
 * id, reduction amount and reduction type, plus the protocol id and session reference.
 */
using System;
using ProtoBuf;
using Common.Communication;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class ValidateAffiliateCodeResponse : IValidateAffiliateCodeResponse
    {
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public int ProtocolId { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
        [ProtoMember(4)]
        public long Notification { get; set; }
        /// <summary>
        /// Nullable fields are left out of the message when null, so a reader gets null rather than
        /// zero and can tell a missing value from 0.
        /// </summary>
        [ProtoMember(5)]
        public Int64? AffiliateCodeId { get; set; }
        [ProtoMember(6)]
        public int? ReductionAmount { get; set; }
        [ProtoMember(7)]
        public int? ReductionType { get; set; }
        public ValidateAffiliateCodeResponse() { }

        public ValidateAffiliateCodeResponse(StatusCode status, int protocolId, Guid sessionRef, long notification, Int64? affiliateCodeId, int? reductionAmount, int? reductionType)
        {
            this.Status = status;
            this.SessionRef = sessionRef;
            this.ProtocolId = protocolId;
            this.Notification = notification;
            this.AffiliateCodeId = affiliateCodeId;
            this.ReductionAmount = reductionAmount;
            this.ReductionType = reductionType;
        }
    }
}
