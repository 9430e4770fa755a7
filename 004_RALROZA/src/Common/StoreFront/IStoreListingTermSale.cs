/*
 * Sale on one term, linked by StoreListingTermLengthId, with its own date window, a SalePrice and
 * an active flag.
 */
namespace Common.StoreFront
{
    public interface IStoreListingTermSale
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        long StoreListingTermLengthId { get; set; }

        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        int SalePrice { get; set; }

        bool IsActive { get; set; }
    }
}
