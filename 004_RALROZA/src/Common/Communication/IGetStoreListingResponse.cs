/*
 * Single-listing result whose StoreListing bundles the listing with its terms, sales, reviews,
 * product and title ownership.
 */
using Common.StoreFront;
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetStoreListingResponse
    {
        StatusCode Status {  get; set; }

        public Guid SessionRef { get; set; }

        public int ProtocolId { get; set; }

        IStoreListingComm StoreListing {  get; set; }
    }
}
