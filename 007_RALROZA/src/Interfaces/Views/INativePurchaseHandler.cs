/*
 * Declares the credit-purchase operations a native view can call: listing credit packs, creating a
 * purchase intent for a pack on the current socket, executing an intent by its id with a payment
 * method, and calculating taxes from billing details for a product.
 */
using Common.Communication;
using Common.StoreFront;
using RALROZA.Interfaces;
using System.Collections.Generic;

namespace Interfaces.Views
{
    public interface INativePurchaseHandler
    {
        IPutCreditPurchaseIntentResponse CreateCreditPurchaseIntent(string creditPackId, ISocket currentSocket);
        IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntent(string paymentMethod, string paymentIntentId, string creditPackId);
        ICalculateTaxesResponse CalculateTaxes(Dictionary<string, string> billingInfo, string productId);
        IEnumerable<ICreditPack> GetCreditPacks();
    }
}
