// Stands in for Google.Apis.AndroidPublisher.v3 (not served for net10.0): the acknowledge call of the Google
// Play Developer API. Nothing reaches Google from this machine.
using Google.Apis.Services;

namespace Google.Apis.AndroidPublisher.v3
{
    public class AndroidPublisherService
    {
        public AndroidPublisherService(BaseClientService.Initializer initializer) { }

        public PurchasesResource Purchases { get; } = new PurchasesResource();

        public static class Scope
        {
            public const string Androidpublisher = "https://www.googleapis.com/auth/androidpublisher";
        }
    }

    public class PurchasesResource
    {
        public ProductsResource Products { get; } = new ProductsResource();

        public class ProductsResource
        {
            public AcknowledgeRequest Acknowledge(Data.ProductPurchasesAcknowledgeRequest body, string packageName, string productId, string token) => new AcknowledgeRequest();

            public class AcknowledgeRequest
            {
                /// <summary>
                /// Always throws here, while the real request sends the acknowledgement to the
                /// Google Play Developer API.
                /// </summary>
                public string Execute() => throw new NotSupportedException("The Google Play Developer API is not reachable from this stand-in.");
            }
        }
    }
}

namespace Google.Apis.AndroidPublisher.v3.Data
{
    public class ProductPurchasesAcknowledgeRequest
    {
        public string DeveloperPayload { get; set; }
    }
}
