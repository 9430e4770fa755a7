/*
 * Purchase request: a listing and one of its terms, both chosen by Guid, with an optional sale
 * reference and an optional affiliate code id.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPurchaseProduct : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid StoreListingRef { get; set; }

        Guid StoreListingTermRef { get; set; }

        Guid? StoreListingTermSaleRef { get; set; }

        long? AffiliateCodeId { get; set; }
    }
}
