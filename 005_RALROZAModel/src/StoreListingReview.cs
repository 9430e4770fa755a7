/*
 * Review of a store listing, linked by StoreListingId and attributed to UserId and UserName, with
 * protobuf members only and no SQLite attributes.
 */
using ProtoBuf;
namespace RALROZA.Model
{
    [ProtoContract]
    public class StoreListingReview : global::Common.StoreFront.IStoreListingReview
    {
        [ProtoMember(1)]
        public long TableId { get; set; }
        [ProtoMember(2)]
        public Guid TableGuid { get; set; }
        [ProtoMember(3)]
        public long StoreListingId { get; set; }
        [ProtoMember(4)]
        public long UserId { get; set; }
        [ProtoMember(5)]
        public DateTime ReviewDate { get; set; }
        [ProtoMember(6)]
        public string ReviewText { get; set; }
        /// <summary>
        /// Rating is a plain int, and this class enforces no range on it.
        /// </summary>
        [ProtoMember(7)]
        public int Rating { get; set; }
        [ProtoMember(8)]
        public string UserName { get; set; }
    }
}
