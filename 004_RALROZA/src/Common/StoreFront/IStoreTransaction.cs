/*
 * Extends ITransaction with the listing, licence, optional sale, term length and optional
 * affiliate code of a store purchase.
 */
namespace Common.StoreFront
{
    public interface IStoreTransaction : ITransaction
    {
        long StoreListingId { get; set; }

        long LicenseId { get; set; }

        long? StoreListingTermSaleId { get; set; }

        int TermLength {  get; set; }

        long? AffiliateCodeId { get; set; }
    }
}
