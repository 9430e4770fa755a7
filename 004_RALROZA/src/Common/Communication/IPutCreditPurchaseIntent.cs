/*
 * Credit purchase intent: a publisher Guid, an integer StoreId and a string CreditPackId, which
 * has the same type as ICreditPack's Id.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPutCreditPurchaseIntent : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid PublisherRef { get; set; }

        int StoreId { get; set; }

        string CreditPackId { get; set; }
    }
}
