/*
 * Protobuf request asking for an affiliate code string to be checked against a publisher id, along
 * with the protocol id and session reference shared by terminal requests.
 */
using System;
using ProtoBuf;
using Common.Communication;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class ValidateAffiliateCode : Common.Communication.IValidateAffiliateCode, ITerminalRequest
    {
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        /// <summary>
        /// This type does no trimming or checking of the code.
        /// </summary>
        [ProtoMember(3)]
        public string AffiliateCode { get; set; }
        [ProtoMember(4)]
        public long PublisherId { get; set; }
        public ValidateAffiliateCode() { }

        public ValidateAffiliateCode(int protocolId, Guid sessionRef, string affiliateCode, long publisherId)
        {
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
            this.AffiliateCode = affiliateCode;
            this.PublisherId = publisherId;
        }
    }
}
