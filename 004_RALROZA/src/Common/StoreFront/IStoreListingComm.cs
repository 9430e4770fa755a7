/*
 * Bundles one listing's data: the listing, its product, price terms, sales, reviews and publisher
 * name, plus associated titles and already owned titles as two separate lists, and a flag for
 * whether the user has owned the product.
 */
using RALROZA.Common;
using RALROZA.Common.Product;

namespace Common.StoreFront
{
    public interface IStoreListingComm
    {
        IEnumerable<IStoreListingTermLength> Terms { get; set; }

        IEnumerable<IStoreListingReview> Reviews { get; set; }

        IEnumerable<IStoreListingTermSale> Sales { get; set; }

        IProductDefinition Product { get; set; }

        IEnumerable<ISubscribedInfo> AssociatedTitles { get; set; }

        IEnumerable<ISubscribedInfo> AlreadyOwnedTitles { get; set; }

        IStoreListing StoreListing { get; set; }

        bool UserHasOwnedProduct { get; set; }

        string PublisherName { get; set; }
    }
}
