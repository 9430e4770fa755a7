/*
 * Acts as the billing client's connection callback: once setup succeeds, it asks Google Play for
 * details of the one in-app product named by the lower-cased pack id and, if details come back,
 * opens the purchase flow on the given activity. Callers can await ConnectionTask, which completes
 * with false when setup returns a non-Ok code or the service disconnects. Query and launch
 * outcomes are only written to the console.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Java.Lang;
using RALROZA.Common;
using RALROZA.Interfaces;

namespace Android
{
    public class BillingClientStateListener(Android.BillingClient.Api.BillingClient billingClient, string creditPackId, ISocket activeSocket, AndroidPurchaseManager handler, Dictionary<string, ISocket> storeMessageSockets, ILogManager logger, Activity activity) : Java.Lang.Object, IBillingClientStateListener
    {
        private readonly Android.BillingClient.Api.BillingClient billingClient = billingClient;
        /// <summary>
        /// Lower-cased here, so the product id sent to Play is lower case however the caller
        /// spelled it; for example "Credits100" becomes "credits100".
        /// </summary>
        private readonly string creditPackId = creditPackId.ToLower();
        private readonly ISocket activeSocket = activeSocket;
        private readonly AndroidPurchaseManager handler = handler;
        private readonly Dictionary<string, ISocket> storeMessageSockets = storeMessageSockets;
        private readonly ILogManager logger = logger;
        /// <summary>
        /// Backs ConnectionTask; in this class only the failure paths complete it.
        /// </summary>
        private readonly TaskCompletionSource<bool> connectionTaskCompletionSource = new();
        private readonly Activity activity = activity;

        public Task<bool> ConnectionTask => connectionTaskCompletionSource.Task;

        /// <summary>
        /// Declared async void to fit the void callback signature, so the product query is awaited
        /// inside the callback without the caller waiting on it.
        /// </summary>
        public async void OnBillingSetupFinished(BillingResult billingResult)
        {
            if (billingResult.ResponseCode == BillingResponseCode.Ok)
            {
                // Wraps the single id as a one-time "inapp" product, in the list form that
                // QueryProductDetailsParams takes.
                var productList = new List<string> { creditPackId }
                    .Select(id => QueryProductDetailsParams.Product.NewBuilder()
                        .SetProductId(id)
                        .SetProductType("inapp")
                        .Build())
                    .ToList();

                var queryProductDetailsParams = QueryProductDetailsParams.NewBuilder();
                queryProductDetailsParams.SetProductList(productList);

                var queryProductDetailsResult = await billingClient.QueryProductDetailsAsync(queryProductDetailsParams.Build());

                // Proceeds only when the query succeeded and returned details; otherwise it only
                // logs, and ConnectionTask is left untouched.
                if (queryProductDetailsResult.Result.ResponseCode == BillingResponseCode.Ok && queryProductDetailsResult.ProductDetails != null)
                {
                    // Builds one flow entry per returned product.
                    var productDetailsParamsList = queryProductDetailsResult.ProductDetails
                        .Select(productDetails =>
                            BillingFlowParams.ProductDetailsParams.NewBuilder()
                                .SetProductDetails(productDetails)
                                .Build()
                        ).ToList();

                    var billingFlowParams = BillingFlowParams.NewBuilder()
                        .SetProductDetailsParamsList(productDetailsParamsList)
                        .Build();

                    // The result only tells whether Play's purchase screen opened, not whether a
                    // purchase completed.
                    var launchResult = billingClient.LaunchBillingFlow(activity, billingFlowParams);

                    if (launchResult.ResponseCode == BillingResponseCode.Ok)
                    {
                        Console.WriteLine("Billing flow launched successfully.");
                    }
                    else
                    {
                        Console.WriteLine("Error launching billing flow: " + launchResult.DebugMessage);
                    }
                }
                else
                {
                    Console.WriteLine("Failed to fetch product details.");
                }
            }
            else
            {
                connectionTaskCompletionSource.SetResult(false);
            }
        }

        public void OnBillingServiceDisconnected()
        {
            connectionTaskCompletionSource.SetResult(false);
        }
    }
}
