/*
 * Receives Google Play Billing purchase updates and finishes the ones that completed. For each
 * purchased product it confirms the order with the server through AndroidPurchaseManager. On
 * success it consumes the purchase, tells the waiting socket, disconnects that socket after a
 * short delay and drops it from the shared dictionary. Initialize must run before any update is
 * handled; it also creates the billing client used for consuming.
 */
using Android.BillingClient.Api;
using RALROZA.Common;
using RALROZA.Controllers.DTO.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Android
{
    /// <summary>
    /// Extends Java.Lang.Object so the billing library can call it as a Java listener.
    /// </summary>
    public class PurchaseUpdateListener : Java.Lang.Object, IPurchasesUpdatedListener
    {
        private AndroidPurchaseManager handler;
        /// <summary>
        /// The same dictionary instance as AndroidPurchaseManager's factory, keyed by product id.
        /// Entries are removed here after success.
        /// </summary>
        private Dictionary<string, RALROZA.Interfaces.ISocket> storeMessageSockets;
        private RALROZA.Common.ILogManager logger;
        private Android.BillingClient.Api.BillingClient BillingClient;
        private GooglePlayBillingHelper billingHelper;

        /// <summary>
        /// Setup happens in Initialize; until then handler is null and updates are ignored.
        /// </summary>
        public PurchaseUpdateListener()
        {

        }

        public void Initialize(AndroidPurchaseManager handler, Dictionary<string, RALROZA.Interfaces.ISocket> storeMessageSockets, RALROZA.Common.ILogManager logger)
        {
            this.storeMessageSockets = storeMessageSockets;
            this.logger = logger;
            this.handler = handler;

            this.billingHelper = new GooglePlayBillingHelper();

            // Enables pending purchases for one-time products. The builder requires this before
            // Build.
            var pendingPurchasesParams = PendingPurchasesParams.NewBuilder()
                .EnableOneTimeProducts()
                .Build();

            this.BillingClient = Android.BillingClient.Api.BillingClient.NewBuilder(Android.App.Application.Context)
                .SetListener(this)
                .EnablePendingPurchases(pendingPurchasesParams)
                .Build();

            // Connects this listener's own client so ConsumePurchase has a client to call.
            StartConnection();
        }

        public void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases)
        {
            try
            {
                // Guards against updates arriving before Initialize has run.
                if (this.handler == null)
                {
                    return;
                }

                // Failed or cancelled results, and empty callbacks, are dropped without telling
                // the socket.
                if (billingResult.ResponseCode == BillingResponseCode.Ok && purchases != null)
                {
                    foreach (var purchase in purchases)
                    {
                        // Only the first product id of each purchase is used as the key. A
                        // purchase with no product is skipped.
                        var sku = purchase.Products.FirstOrDefault();
                        if (sku == null)
                        {
                            continue;
                        }

                        switch (purchase.PurchaseState)
                        {
                            // Unspecified and Pending leave the socket registered; nothing is sent
                            // until a later Purchased update arrives.
                            case PurchaseState.Unspecified:
                                break;
                            case PurchaseState.Pending:
                                break;
                            case PurchaseState.Purchased:
                                {
                                    // Confirms the order with the server first. If the response is
                                    // null or not Success, the purchase is neither consumed nor
                                    // reported.
                                    var purchaseIntent = handler.ExecuteCreditPurchaseIntentInternal(sku, purchase.OrderId);

                                    if (purchaseIntent != null && purchaseIntent.Status == RALROZA.Common.StatusCode.Success)
                                    {
                                        // Consuming makes the one-time product purchasable again.
                                        // If no socket is registered for sku, the indexer just
                                        // below throws after consumption has started, and the
                                        // outer catch logs it.
                                        ConsumePurchase(purchase);
                                        storeMessageSockets[sku].Send(new StoreMessagePayload
                                        {
                                            FailureMessage = "",
                                            StoreMessageType = StoreMessageType.Success
                                        }, RALROZA.Utility.Enums.Status.Success);
                                        // The socket is captured in a local so the delayed
                                        // disconnect still has it after the dictionary entry is
                                        // removed on the next line.
                                        var socket = storeMessageSockets[sku];
                                        // Delay enough to obtain a response from the browser, but short enough that the user will still see content while making the purchase
                                        Task.Factory.StartNew(async () =>
                                        {
                                            await Task.Delay(600);
                                            socket.Disconnect();
                                        });
                                        storeMessageSockets.Remove(sku);
                                    }

                                    break;
                                }
                            default:
                                // Lands in the outer catch, so any purchases later in the same
                                // list are not processed.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logging is wrapped too, so nothing thrown here escapes back into the billing
                // library's callback.
                try
                {
                    logger.Error(e);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Uses this listener's BillingClient, not the one created by AndroidPurchaseManager. The
        /// purchase is identified only by its token.
        /// </summary>
        private void ConsumePurchase(Purchase purchase)
        {
            var consumeParams = ConsumeParams.NewBuilder()
                .SetPurchaseToken(purchase.PurchaseToken)
                .Build();

            // Asynchronously execute a consume operation. The result is returned in the listener
            BillingClient.ConsumeAsync(consumeParams);
        }

        /// <summary>
        /// Both the setup-finished and disconnected callbacks take no action. An OK result and any
        /// other code are treated alike, and no connection state is kept.
        /// </summary>
        private void StartConnection()
        {
            BillingClient.StartConnection(billingResult =>
            {
                switch (billingResult.ResponseCode)
                {
                    case BillingResponseCode.Ok:

                        break;
                    default:
                        break;
                }
            }, () =>
            {
            });
        }
    }
}
