/*
 * Completes a credit purchase: the request names the payment method, payment intent, credit pack
 * and transaction as strings plus a Marketplace value, and the response returns a status, the
 * protocol id, the session and a notification value.
 */
using RALROZA.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IExecuteCreditPurchaseIntent : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        String PaymentMethod { get; set; }
        String PaymentIntentId { get; set; }
        String CreditPackId { get; set; }
        String TransactionId { get; set; }

        Marketplace Market { get; set; }
    }

    public interface IExecuteCreditPurchaseIntentResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long Notification { get; set; }
    }
}
