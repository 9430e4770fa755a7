/*
 * Priced term for a listing: an integer Price and TermLength, an active flag and a last
 * modification timestamp.
 */
namespace Common.StoreFront
{
    public interface IStoreListingTermLength
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        long StoreListingId { get; set; }

        int Price { get; set; }

        int TermLength { get; set; }

        bool IsActive { get; set; }

        DateTime LastModificationDate { get; set; }
    }
}
