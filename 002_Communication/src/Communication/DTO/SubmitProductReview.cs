/*
 * Protobuf request that carries a review text and a numeric rating for one store listing, along
 * with the protocol id and session reference common to these terminal requests.
 */
using ProtoBuf;
using System;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class SubmitProductReview : Common.Communication.ISubmitProductReview, ITerminalRequest
    {
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid StoreListingRef { get; set; }
        /// <summary>
        /// Nullable, so a review may be sent without text, even though the constructor takes a
        /// non-nullable string.
        /// </summary>
        [ProtoMember(4)]
        public string? ReviewText { get; set; }
        [ProtoMember(5)]
        public int Rating { get; set; }
        public SubmitProductReview() { }

        public SubmitProductReview(int protocolId, Guid sessionRef, Guid storeListingRef, string reviewText, int rating)
        {
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
            this.StoreListingRef = storeListingRef;
            this.ReviewText = reviewText;
            this.Rating = rating;
        }
    }
}
