/*
 * Starts a Google Play Billing purchase of a credit pack and sends the server-side purchase calls
 * to the presenters. CreateCreditPurchaseIntent stores the caller's socket in the factory's shared
 * currentPurchaseSockets dictionary, then connects a billing client whose PurchaseUpdateListener
 * is handed this manager. When Play reports a completed purchase, that listener calls back into
 * ExecuteCreditPurchaseIntentInternal and answers the stored socket. The tax and three-argument
 * execute calls are not supported on this platform.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Interfaces.Views;
using RALROZA.AndroidReader;
using RALROZA.Common;
using Common.Communication;
using Common.StoreFront;
using RALROZA.Controllers;
using RALROZA.Controllers.DTO.Library;
using RALROZA.Controllers.Utilities;
using RALROZA.Interfaces;
using RALROZA.Presenters.Default;
using RALROZA.Utility.Enums;
using Java.Security;
using Java.Util;
using Base64 = Java.Util.Base64;

namespace Android
{
    /// <summary>
    /// Holds the presenters, marketplace, factory and activity that the billing listeners need; it
    /// keeps no purchase state of its own beyond what it reaches through currentFactory.
    /// </summary>
    public class AndroidPurchaseManager : INativePurchaseHandler
    {
        private const string PUBLIC_KEY = "NONE";
        private readonly ILogManager logger = Service.Log;
        private readonly Guid DefaultPublisher;
        private readonly PurchasePresenter Presenter;
        private readonly Presenter.StorefrontPresenter StorefrontPresenter;
        private readonly string cultureCode;
        private Marketplace Market;
        private RALROZA.AndroidReader.AndroidFactory currentFactory;
        private Activity Activity;

        /// <summary>
        /// Only stores its arguments; nothing is contacted until a purchase is started.
        /// </summary>
        public AndroidPurchaseManager(PurchasePresenter presenter, Presenter.StorefrontPresenter storefrontPresenter, Guid defaultPublisher, string cultureCode, string storeRoot, Marketplace market, RALROZA.AndroidReader.AndroidFactory currentFactory, Activity activity) 
        {
            this.Presenter = presenter;
            StorefrontPresenter = storefrontPresenter;
            DefaultPublisher = defaultPublisher;
            this.cultureCode = cultureCode;
            Market = market;
            this.currentFactory = currentFactory;
            Activity = activity;
        }

        /// <summary>
        /// Called by PurchaseUpdateListener once Play reports a product as Purchased. The product
        /// id arrives as creditPackId and the order id as transactionId, and the stored Market is
        /// added.
        /// </summary>
        public IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntentInternal(string creditPackId, string transactionId)
        {
            return Presenter.ExecuteCreditPurchaseIntent(creditPackId, transactionId, Market);
        }

        /// <summary>
        /// Callers on this platform get NotSupportedException.
        /// </summary>
        public ICalculateTaxesResponse CalculateTaxes(Dictionary<string, string> billingInfo, string productId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns null at once. The purchase outcome is reported later through activeSocket, from
        /// the background task.
        /// </summary>
        public IPutCreditPurchaseIntentResponse CreateCreditPurchaseIntent(string creditPackId, ISocket activeSocket)
        {
            Task.Factory.StartNew(async () =>
            {
                // Delay used to alleviate AlertDialog race condition. AlertDialog within the dialog handler
                // throws an IllegalStateException where the app hasn't detected view does not have a window (the AlertDialog crashes the app)
                await Task.Delay(1000);

                // The key is lowercased. PurchaseUpdateListener later looks this entry up by the
                // product id the billing library reports, and removes it after a successful
                // purchase.
                currentFactory.currentPurchaseSockets[creditPackId.ToLower()] = activeSocket;

                // A fresh listener is built for each purchase. Its Initialize also creates and
                // connects the listener's own billing client, which it uses for consuming.
                var purchaseListener = new PurchaseUpdateListener();
                purchaseListener.Initialize(this, currentFactory.currentPurchaseSockets, logger);

                var billingClient = Android.BillingClient.Api.BillingClient.NewBuilder(Android.App.Application.Context)
                    .SetListener(purchaseListener)
                    .EnablePendingPurchases()
                    .Build();

                // BillingClientStateListener receives the pack id, socket and activity so it can
                // carry on the purchase once the connection is set up.
                var stateListener = new BillingClientStateListener(billingClient, creditPackId, activeSocket, this, currentFactory.currentPurchaseSockets, logger, Activity);
                billingClient.StartConnection(stateListener);
            });

            return null;
        }

        /// <summary>
        /// Not supported here; card-style execution does not apply to the Play flow.
        /// </summary>
        public IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntent(string paymentMethod, string paymentIntentId, string creditPackId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always queries Marketplace.Google, whatever value the Market field holds.
        /// </summary>
        public IEnumerable<ICreditPack> GetCreditPacks()
        {
            return StorefrontPresenter.GetCreditPacks(Marketplace.Google);
        }

        private static readonly HttpClient client = new HttpClient();
    }
}
