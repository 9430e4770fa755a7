/*
 * Search result returning bare IStoreListing rows, not the product-and-price bundles that the
 * other store queries return.
 */
using Common.StoreFront;
using RALROZA.Common;

namespace Common.Communication
{
    public interface ISearchStoreListingsResponse
    {
        StatusCode Status { get; set; }
        
        int ProtocolId {  get; set; }

        Guid SessionRef { get; set; }

        IEnumerable<IStoreListing> StoreListings { get; set; }
    }
}
