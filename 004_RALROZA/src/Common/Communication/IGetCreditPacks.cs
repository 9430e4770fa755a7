/*
 * Requests credit packs for a target marketplace; unlike the other responses in these contracts,
 * this response holds only the packs, with no status or session fields.
 */
using Common.StoreFront;
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IGetCreditPacks : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Marketplace TargetMarketplace { get; set; }
    }

    public interface IGetCreditPacksResponse
    {
        IEnumerable<ICreditPack> CreditPacks { get; set; }
    }
}
