/*
 * Listing and license ids, optional term-sale and affiliate-code ids and a term length, with no
 * protobuf or SQLite attributes.
 */
namespace RALROZA.Model
{
    public class StoreTransaction
    {
        public long  StoreListingId {get; set;}
        public long LicenseId {get; set;}
        public long? StoreListingTermSaleId {get; set;}
        public int TermLength {get; set;}
        public long? AffiliateCodeId {get; set;}
    }
}
