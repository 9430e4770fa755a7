/*
 * Spotlight result: status, protocol id and session reference, plus listings that each bundle a
 * store listing with its product and prices.
 */
using Common.StoreFront;
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetSpotlightProductsResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId {  get; set; }

        Guid SessionRef {  get; set; }

        IEnumerable<IStoreListingProductInfo> StoreListings { get; set; }
    }
}
