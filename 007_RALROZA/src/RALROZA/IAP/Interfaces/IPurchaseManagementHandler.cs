/*
 * Declares an in-app purchase handler. Connect and Disconnect manage the store link, and the
 * Connected, Enabled and Ready flags describe its state. Events signal received products,
 * completed and validated purchases, and loading-overlay changes. Products are looked up by master
 * code, and product ids combine a master code with a product code, which DeconstructProductId
 * splits back into a key-value pair.
 */
using System;
using System.Collections.Generic;
using RALROZA.Common;

namespace RALROZA.IAP.Interfaces
{
    public interface IPurchaseManagementHandler
    {
        bool Connected { get; }
        bool Enabled { get; }
        IEnumerable<IProductInfo> Products { get; }
        /// <summary>
        /// Do we have some basic info about store products such as price and product code ?
        /// </summary>
        bool Ready { get; }
        /// <summary>
        /// calledFromUI defaults to false, so internal callers can omit it.
        /// </summary>
        void LocalRestorePurchases(bool calledFromUI = false);
        void RestorePurchases(); // called internally and by js

        event EventHandler ProductsReceived;
        event EventHandler PurchaseCompleted;
        event EventHandler PurchaseValidated;
        event EventHandler HandleLoadingOverlay;

        void Connect();
        void Disconnect();
        void LoadStoreProducts();
        void PurchaseItem(string productId);
        IEnumerable<IUnifiedProduct> GetRelatedStoreProducts(string masterCode);
        IProductInfo GetProduct(string masterCode);

        IEnumerable<IUnifiedProduct> GetStoreProducts(IProductInfo productInfo);
        bool IsProductQueued(IProductInfo product);
        string ConstructProductId(string masterCode, string productCode);
        System.Collections.Generic.KeyValuePair<String, string> DeconstructProductId(string productId);

    }

}
