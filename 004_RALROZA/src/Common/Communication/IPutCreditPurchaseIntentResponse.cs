/*
 * Intent result holding the same publisher, store and pack fields as the request, and adding
 * PaymentIntentId and ClientSecret strings.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPutCreditPurchaseIntentResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid PublisherRef { get; set; }

        int StoreId { get; set; }

        string CreditPackId { get; set; }

        string PaymentIntentId { get; set; }

        string ClientSecret { get; set; }
    }
}
