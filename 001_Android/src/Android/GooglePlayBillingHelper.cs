/*
 * Builds an Android Publisher API client from a service account key stored in the app's assets,
 * and uses it to acknowledge one-time product purchases from the server side.
 */
using Android.BillingClient.Api;
using Android.OS;
using Google.Apis.Auth.OAuth2;
using Google.Apis.AndroidPublisher.v3;
using Google.Apis.Services;
using AndroidApplication = Android.App.Application;

namespace Android
{
    public class GooglePlayBillingHelper
    {
        private readonly AndroidPublisherService service;

        public GooglePlayBillingHelper()
        {
            GoogleCredential credential;
            // The key is read once, in the constructor, and limited to the androidpublisher scope;
            // if the asset cannot be opened, construction throws.
            using (var stream = AndroidApplication.Context.Assets.Open("YOUR_SERVICE_ACCOUNT_KEY.json"))
            {
                credential = GoogleCredential.FromStream(stream)
                    .CreateScoped([AndroidPublisherService.Scope.Androidpublisher]);
            }

            service = new AndroidPublisherService(new BaseClientService.Initializer
            {
                HttpClientInitializer = credential,
                ApplicationName = "InAppPurchases"
            });
        }

        public void AcknowledgePurchase(string packageName, string productId, string purchaseToken)
        {
            var acknowledgeRequest = service.Purchases.Products.Acknowledge(new Google.Apis.AndroidPublisher.v3.Data.ProductPurchasesAcknowledgeRequest(), packageName, productId, purchaseToken);
            // Runs synchronously, blocking the calling thread until the acknowledgement call
            // returns.
            var response = acknowledgeRequest.Execute();
        }
    }
}
