// Stands in for Xamarin.Android.Google.BillingClient (Play Billing 7): a store that lists any one-time product
// asked for and opens its purchase screen, where the buyer never pays: each flow ends with UserCancelled and no
// purchase. Nothing here completes a purchase.
namespace Android.BillingClient.Api
{
    public enum BillingResponseCode
    {
        Ok = 0,
        UserCancelled = 1
    }

    public enum PurchaseState
    {
        Unspecified = 0,
        Purchased = 1,
        Pending = 2
    }

    public class BillingResult : Java.Lang.Object
    {
        public BillingResponseCode ResponseCode { get; set; }
        public string DebugMessage { get; set; } = string.Empty;
    }

    public interface IBillingClientStateListener
    {
        void OnBillingSetupFinished(BillingResult billingResult);
        void OnBillingServiceDisconnected();
    }

    public interface IPurchasesUpdatedListener
    {
        void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases);
    }

    public class Purchase : Java.Lang.Object
    {
        public IList<string> Products { get; set; }
        public PurchaseState PurchaseState { get; set; }
        public string OrderId { get; set; }
        public string PurchaseToken { get; set; }
    }

    public class ProductDetails : Java.Lang.Object
    {
        public string ProductId { get; set; }
        public string ProductType { get; set; }
    }

    public class QueryProductDetailsResult : Java.Lang.Object
    {
        public BillingResult Result { get; set; }
        public IList<ProductDetails> ProductDetails { get; set; }
    }

    public class QueryProductDetailsParams : Java.Lang.Object
    {
        public IList<Product> ProductList { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly QueryProductDetailsParams built = new QueryProductDetailsParams();

            public Builder SetProductList(IList<Product> productList)
            {
                built.ProductList = productList;
                return this;
            }

            public QueryProductDetailsParams Build() => built;
        }

        public class Product : Java.Lang.Object
        {
            public string ProductId { get; private set; }
            public string ProductType { get; private set; }

            public static Builder NewBuilder() => new Builder();

            public class Builder : Java.Lang.Object
            {
                private readonly Product built = new Product();

                public Builder SetProductId(string productId)
                {
                    built.ProductId = productId;
                    return this;
                }

                public Builder SetProductType(string productType)
                {
                    built.ProductType = productType;
                    return this;
                }

                public Product Build() => built;
            }
        }
    }

    public class BillingFlowParams : Java.Lang.Object
    {
        public IList<ProductDetailsParams> ProductDetailsParamsList { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly BillingFlowParams built = new BillingFlowParams();

            public Builder SetProductDetailsParamsList(IList<ProductDetailsParams> list)
            {
                built.ProductDetailsParamsList = list;
                return this;
            }

            public BillingFlowParams Build() => built;
        }

        public class ProductDetailsParams : Java.Lang.Object
        {
            public ProductDetails ProductDetails { get; private set; }

            public static Builder NewBuilder() => new Builder();

            public class Builder : Java.Lang.Object
            {
                private readonly ProductDetailsParams built = new ProductDetailsParams();

                public Builder SetProductDetails(ProductDetails productDetails)
                {
                    built.ProductDetails = productDetails;
                    return this;
                }

                public ProductDetailsParams Build() => built;
            }
        }
    }

    public class PendingPurchasesParams : Java.Lang.Object
    {
        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            public Builder EnableOneTimeProducts() => this;

            public PendingPurchasesParams Build() => new PendingPurchasesParams();
        }
    }

    public class ConsumeParams : Java.Lang.Object
    {
        public string PurchaseToken { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly ConsumeParams built = new ConsumeParams();

            public Builder SetPurchaseToken(string purchaseToken)
            {
                built.PurchaseToken = purchaseToken;
                return this;
            }

            public ConsumeParams Build() => built;
        }
    }

    public class BillingClient : Java.Lang.Object
    {
        private IPurchasesUpdatedListener listener;

        /// <summary>Purchase screens opened and left unpaid, in order (the products each one offered).</summary>
        public static List<BillingFlowParams> LaunchedFlows { get; } = new List<BillingFlowParams>();

        public static Builder NewBuilder(Android.Content.Context context) => new Builder();

        /// <summary>
        /// Reports Ok at once on the caller's thread and never reports a disconnect, while Play
        /// Billing connects to the Play Store service asynchronously.
        /// </summary>
        public void StartConnection(IBillingClientStateListener listener) =>
            listener.OnBillingSetupFinished(new BillingResult { ResponseCode = BillingResponseCode.Ok });

        public void StartConnection(Action<BillingResult> onBillingSetupFinished, Action onBillingServiceDisconnected) =>
            onBillingSetupFinished(new BillingResult { ResponseCode = BillingResponseCode.Ok });

        public Task<QueryProductDetailsResult> QueryProductDetailsAsync(QueryProductDetailsParams queryParams) =>
            Task.FromResult(new QueryProductDetailsResult
            {
                Result = new BillingResult { ResponseCode = BillingResponseCode.Ok },
                ProductDetails = queryParams.ProductList.Select(p => new ProductDetails { ProductId = p.ProductId, ProductType = p.ProductType }).ToList()
            });

        public BillingResult LaunchBillingFlow(Android.App.Activity activity, BillingFlowParams flowParams)
        {
            // The listener hears UserCancelled synchronously, before the flow is recorded and
            // before this returns, while Play Billing reports the outcome later, once the purchase
            // screen closes.
            listener?.OnPurchasesUpdated(new BillingResult { ResponseCode = BillingResponseCode.UserCancelled }, null);
            lock (LaunchedFlows)
                LaunchedFlows.Add(flowParams);
            return new BillingResult { ResponseCode = BillingResponseCode.Ok };
        }

        /// <summary>
        /// Completes without using the purchase token, while Play Billing consumes the purchase on
        /// Google Play.
        /// </summary>
        public Task ConsumeAsync(ConsumeParams consumeParams) => Task.CompletedTask;

        public class Builder : Java.Lang.Object
        {
            private readonly BillingClient built = new BillingClient();

            public Builder SetListener(IPurchasesUpdatedListener listener)
            {
                built.listener = listener;
                return this;
            }

            public Builder EnablePendingPurchases() => this;

            public Builder EnablePendingPurchases(PendingPurchasesParams pendingPurchasesParams) => this;

            /// <summary>
            /// Build checks nothing here, while Play Billing's build throws when pending purchases
            /// were not enabled or no listener was set.
            /// </summary>
            public BillingClient Build() => built;
        }
    }
}
