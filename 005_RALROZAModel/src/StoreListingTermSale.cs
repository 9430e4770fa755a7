/*
 * A sale price over a date range for one term option, linked through StoreListingTermLengthId to a
 * StoreListingTermLength rather than directly to the listing.
 */
using ProtoBuf;
namespace RALROZA.Model
{
    [ProtoContract]
    public class StoreListingTermSale : global::Common.StoreFront.IStoreListingTermSale
    {
        [ProtoMember(1)]
        public long TableId { get; set; }
        [ProtoMember(2)]
        public Guid TableGuid { get; set; }
        [ProtoMember(3)]
        public long StoreListingTermLengthId { get; set; }
        [ProtoMember(4)]
        public DateTime StartDate { get; set; }
        [ProtoMember(5)]
        public DateTime EndDate { get; set; }
        /// <summary>
        /// SalePrice is an int like Price on the term option, and nothing here compares the two.
        /// </summary>
        [ProtoMember(6)]
        public int SalePrice { get; set; }
        [ProtoMember(7)]
        public bool IsActive { get; set; }
    }
}
