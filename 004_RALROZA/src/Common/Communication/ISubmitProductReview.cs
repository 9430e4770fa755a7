/*
 * Review request for one store listing by Guid, carrying text and an integer Rating, the same
 * types as the fields on IStoreListingReview.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface ISubmitProductReview : ITerminalRequest
    {
        int ProtocolId {  get; set; }

        Guid SessionRef { get; set; }

        Guid StoreListingRef { get; set; }

        string ReviewText { get; set; }

        int Rating { get; set; }
    }
}
