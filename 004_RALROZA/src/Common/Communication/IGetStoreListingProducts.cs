/*
 * Store product query carrying an action, a sort order, an optional publisher and a filter string.
 * Index and BatchSize together select a slice of the results.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IGetStoreListingProducts : ITerminalRequest
    {
        Guid SessionRef { get; set; }

        int ProtocolId { get; set; }

        ObdevexAction Action { get; set; }

        StorefrontSorting Sorting { get; set; }

        int BatchSize { get; set; }

        int Index { get; set; }

        long? PublisherId { get; set; }

        string Filter { get; set; }
    }
}
