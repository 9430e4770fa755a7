/*
 * One term option of a store listing, found through StoreListingId, with its price, length and
 * active flag, serialized as protobuf members 1 to 7.
 */
using ProtoBuf;
namespace RALROZA.Model
{
    [ProtoContract]
    public class StoreListingTermLength : global::Common.StoreFront.IStoreListingTermLength
    {
        [ProtoMember(1)]
        public long TableId { get; set; }
        [ProtoMember(2)]
        public Guid TableGuid { get; set; }
        [ProtoMember(3)]
        public long StoreListingId { get; set; }
        /// <summary>
        /// Price and TermLength are plain ints and are not checked here.
        /// </summary>
        [ProtoMember(4)]
        public int Price { get; set; }
        [ProtoMember(5)]
        public int TermLength { get; set; }
        [ProtoMember(6)]
        public bool IsActive { get; set; }
        [ProtoMember(7)]
        public DateTime LastModificationDate { get; set; }
    }
}
