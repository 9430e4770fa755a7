/*
 * Store product query result: status, session and protocol id, the returned product infos, and a
 * ProductCount that is set separately from them, so it need not equal that collection's length.
 */
using Common.StoreFront;
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetStoreListingProductsResponse
    {
        StatusCode Status { get; set; }
        
        Guid SessionRef { get; set; }

        int ProtocolId { get; set; }

        IEnumerable<IStoreListingProductInfo> StoreProductInfos { get; set; }

        int ProductCount { get; set; }
    }
}
