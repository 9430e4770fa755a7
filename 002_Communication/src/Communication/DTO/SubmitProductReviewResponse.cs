/*
 * Protobuf reply to a review submission: a status code plus the exchange's protocol id and session
 * reference.
 */
using System;
using ProtoBuf;
using Common.Communication;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class SubmitProductReviewResponse : Common.Communication.ISubmitProductReviewResponse
    {
        /// <summary>
        /// Tag 1 is the status here, not the protocol id as in the requests; protobuf matches
        /// fields by these tags, so they must not change.
        /// </summary>
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public int ProtocolId { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
        public SubmitProductReviewResponse() { }

        public SubmitProductReviewResponse(StatusCode status, int protocolId, Guid sessionRef)
        {
            this.Status = status;
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
        }
    }
}
