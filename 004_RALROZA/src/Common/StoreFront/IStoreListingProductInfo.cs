/*
 * Listing summary for product lists: the listing, its product definition, term prices and sale
 * prices, without reviews or ownership data.
 */
using RALROZA.Common;
using RALROZA.Common.Product;

namespace Common.StoreFront
{
    public interface IStoreListingProductInfo
    {
        IStoreListing StoreListing {  get; set; }

        IProductDefinition ProductDefinition { get; set; }

        IEnumerable<IStoreListingTermLength> Prices { get; set; }

        IEnumerable<IStoreListingTermSale> SalePrices { get; set; }
    }
}
