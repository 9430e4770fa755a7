/*
 * Serves the storefront routes: listings, search, reviews, licences, publisher info, balances and
 * credit purchases. Initialize builds everything per request: the signed-in user's cached
 * configuration, a sync manager bound to the session UID, a StorefrontPresenter over both, and a
 * platform purchase handler that wraps a PurchasePresenter. Most routes call the presenter inside
 * a try block, log failures and return an error response. The intent, execute and tax routes use
 * the purchase handler instead, answer a null handler with a ReactError status and have no catch
 * of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Interfaces.Model.Configuration;
using Interfaces.Views;

using Controllers.DTO.Storefront;

using RALROZA.Communication;
using Common;
using Common.Communication;
using Common.StoreFront;
using RALROZA.Common;
using RALROZA.Controllers.DTO;
using RALROZA.Controllers.DTO.Storefront;
using RALROZA.Controllers.Interfaces;
using RALROZA.Controllers.Requests;
using RALROZA.Controllers.Routing;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using Presenter;
using RALROZA.Presenters.Default;
using RALROZA.Utility.Enums;

using CreateCreditPurchaseIntent = Controllers.DTO.Storefront.CreateCreditPurchaseIntent;
using ExecuteCreditPurchase = Controllers.DTO.Storefront.ExecuteCreditPurchase;
using CreateCreditPurchaseIntentR = Controllers.DTO.Storefront.CreateCreditPurchaseIntentR;
using ExecuteCreditPurchaseR = Controllers.DTO.Storefront.ExecuteCreditPurchaseR;
using GetUserStoreBalance = Controllers.DTO.Storefront.GetUserStoreBalance;
using GetUserStoreBalanceR = Controllers.DTO.Storefront.GetUserStoreBalanceR;
using PurchaseUnitProduct = Controllers.DTO.Storefront.PurchaseUnitProduct;
using PurchaseUnitProductR = Controllers.DTO.Storefront.PurchaseUnitProductR;
using SlideStoreListings = Controllers.DTO.Storefront.SlideStoreListings;
using SlideStoreListingsR = Controllers.DTO.Storefront.SlideStoreListingsR;
// ReSharper disable once UnusedVariable
// ReSharper disable once UnusedParameter.Global
// ReSharper disable once InconsistentNaming

namespace RALROZA.Controllers.ViewHandlers
{
	public class StorefrontHandler : RouteHandler
	{
		private ISyncManager sync;
		private IConfiguration Configuration;
		private StorefrontPresenter Presenter { get; set; }

		/// <summary>
		/// Created by the platform factory in Initialize; the intent, execute and tax routes return
		/// a ReactError response when it is null.
		/// </summary>
		private INativePurchaseHandler PurchaseManager;
		
		/// <summary>
		/// Every field is assigned here, so this must run before any route method; the steps after
		/// base.Initialize read AuthorizedSession, App and ActiveBrand.
		/// </summary>
		public override void Initialize(IRequest request)
		{
			base.Initialize(request);
			Configuration = ReaderApplication.Current.CommonFactory.CreateConfiguration(AuthorizedSession.User);
			// Saving is memory-only on MAUI. Guid.Parse throws if the session UID is not a GUID,
			// which makes Initialize fail.
			sync = App.CommonFactory.CreateSyncManager(ReaderApplication.Current.Platform == Platform.MAUI, Guid.Parse(AuthorizedSession.User.SessionUID));
			Presenter = new StorefrontPresenter(sync, Configuration);

			// The same language value goes to both the PurchasePresenter and the purchase handler;
			// the URL goes only to the handler.
			const string url = "https://api.stripe.com/";
			const string language = "en";
			PurchaseManager = App.PlatformFactory.CreateNativePurchaseHandler(
				new PurchasePresenter(Configuration, sync, ActiveBrand.ProductIdPrefix, language, RALROZA.Interfaces.Service.Log),
				Presenter,
				AuthorizedSession.DefaultPublisher,
				language,
				url, 
				sync);
		}

		#region View Handler Generated Methods

		#region SlideStoreListings

		/// <summary>
		/// Returns one page of listings. The incoming action number is cast to ObdevexAction, and
		/// Index is passed where FlowStoreListings passes TargetMainId. The total count is
		/// discarded, and with no try block presenter exceptions reach the caller.
		/// </summary>
		[ViewRoute("storefront/slideStoreListings", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response SlideStoreListings(Request<SlideStoreListings> request)
		{
			SlideStoreListings data = request.Data;
			SlideStoreListingsR responseObj = new SlideStoreListingsR();
			IEnumerable<IStoreListingProductInfo> storeListings = Presenter.GetStoreListingProducts(
				data.PublisherId, 
				(ObdevexAction)data.ObdevexAction,
				data.BatchSize, 
				data.Index,
				data.Sorting,
				out _);
			
			responseObj.StoreListings = storeListings;

			return request.Response(responseObj);
		}

		#endregion SlideStoreListings

		#region FlowStoreListings

		/// <summary>
		/// Fills each requested batch with listing cells and echoes the request back with its
		/// Batches replaced. Each lookup's total count is passed to GetFlowedStoreListings along
		/// with the batch.
		/// </summary>
		[ViewRoute("storefront/flowStoreListings", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response FlowStoreListings(Request<StoreListingsObdevexMessage> request)
		{
			List<ObdevexBatch<IStoreListingCell>> batches = new List<ObdevexBatch<IStoreListingCell>>();
			StoreListingsObdevexMessage data = request.Data;

			// When no batches are sent, one default Refresh batch is built and filled, so a first
			// request can carry an empty list.
			if (!data.Batches.Any())
			{
				ObdevexBatch theNewBatch = new ObdevexBatch(ObdevexAction.Refresh, 0, 0, 26, "");
				IEnumerable<IStoreListingProductInfo> storeListings = Presenter.GetStoreListingProducts(data.PublisherId, theNewBatch.Action, theNewBatch.BatchSize, theNewBatch.TargetMainId, data.Sorting, out int totalCount, data.CurrentFilter);
				batches.Add(theNewBatch.Feed<IStoreListingCell>(Presenter.GetFlowedStoreListings(storeListings, theNewBatch, totalCount)));
			}
			else
			{
				// Only Update and Initialize actions are accepted from the caller, even though the
				// default batch above uses Refresh. The first bad batch ends the request and
				// discards batches already filled. For example, a valid Update followed by a batch
				// with TargetMainId -1 returns only the error.
				foreach (ObdevexBatch batch in data.Batches)
				{
					//The Batch was not in a proper format.
					if (!new List<ObdevexAction> {ObdevexAction.Update, ObdevexAction.Initialize}.Contains(batch.Action) || batch.TargetMainId < 0 || batch.BatchSize < 0)
					{
						Exception exception = new Exception("The batch was not in a proper format.");
						RALROZA.Interfaces.Service.Log.Error(exception);
						return request.ErrorResponse(exception);
					}

					IEnumerable<IStoreListingProductInfo> storeListings = Presenter.GetStoreListingProducts(data.PublisherId, batch.Action, batch.BatchSize, batch.TargetMainId, data.Sorting, out int totalCount, data.CurrentFilter);
					// A null result drops that batch from the reply instead of failing, so the
					// reply can hold fewer batches than were sent.
					if (storeListings != null)
					{
						batches.Add(batch.Feed<IStoreListingCell>(Presenter.GetFlowedStoreListings(storeListings, batch, totalCount)));
					}
				}
			}

			data.Batches = batches;
			return request.Response(request.Data);
		}

		#endregion FlowStoreListings

		#region GetStoreListing

		/// <summary>
		/// Fetches the listing, then parses thumbnails for its associated titles; a failure in
		/// either step returns an error response and no partial data.
		/// </summary>
		[ViewRoute("storefront/getStoreListing", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response GetStoreListing(Request<GetStoreListing> request)
		{
			GetStoreListingR responseObj = new GetStoreListingR();
			GetStoreListing data = request.Data;

			try
			{
				responseObj.StoreListingData = Presenter.GetStoreListing(data.StoreListingRef);
				responseObj.TitleImages = Presenter.ParseTitleThumbnails(responseObj.StoreListingData.AssociatedTitles);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listing.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion GetStoreListing

		#region PurchaseProduct

		/// <summary>
		/// Passes the listing, term, sale and affiliate code references to the presenter; on
		/// success the response object is returned empty.
		/// </summary>
		[ViewRoute("storefront/purchaseProduct", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response PurchaseProduct(Request<PurchaseProduct> request)
		{
			PurchaseProductR responseObj = new PurchaseProductR();
			PurchaseProduct data = request.Data;

			try
			{
				Presenter.PurchaseProduct(data.StoreListingRef, data.StoreListingTermRef, data.StoreListingSaleRef, data.AffiliateCodeId);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion PurchaseProduct

		#region SubmitProductReview

		/// <summary>
		/// Sends the review text and rating for a listing; nothing is returned on success.
		/// </summary>
		[ViewRoute("storefront/submitProductReview", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response SubmitProductReview(Request<SubmitProductReview> request)
		{
			SubmitProductReviewR responseObj = new SubmitProductReviewR();
			SubmitProductReview data = request.Data;

			try
			{
				Presenter.SubmitProductReview(data.StoreListingRef, data.ReviewText, data.Rating);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion SubmitProductReview

		#region SearchStoreListings

		/// <summary>
		/// Returns the presenter's results for the query unchanged.
		/// </summary>
		[ViewRoute("storefront/searchStoreListings", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response SearchStoreListings(Request<SearchStoreListings> request)
		{
			SearchStoreListingsR responseObj = new SearchStoreListingsR();
			SearchStoreListings data = request.Data;

			try
			{
				responseObj.SearchResults = Presenter.SearchStoreListings(data.Query);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion SearchStoreListings

		#region GetActiveLicences

		/// <summary>
		/// Takes no input and returns the user's active licences.
		/// </summary>
		[ViewRoute("storefront/getActiveLicences", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response GetActiveLicences(Request<GetActiveLicences> request)
		{
			GetActiveLicencesR responseObj = new GetActiveLicencesR();
			// nothing in body!

			try
			{
				responseObj.Licences = Presenter.GetActiveLicences();
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion GetActiveLicences

		#region HideLicence

		/// <summary>
		/// HideLicence and DeleteLicence differ only in the presenter call, and both return an
		/// empty response on success.
		/// </summary>
		[ViewRoute("storefront/hideLicence", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response HideLicence(Request<HideLicence> request)
		{
			HideLicenceR responseObj = new HideLicenceR();
			HideLicence data = request.Data;

			try
			{
				Presenter.HideLicence(data.LicenceId);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion HideLicence

		#region DeleteLicence

		[ViewRoute("storefront/deleteLicence", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response DeleteLicence(Request<DeleteLicence> request)
		{
			DeleteLicenceR responseObj = new DeleteLicenceR();
			DeleteLicence data = request.Data;

			try
			{
				Presenter.DeleteLicence(data.LicenceId);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion DeleteLicence

		#region GetPublisherInfo

		/// <summary>
		/// The presenter returns the library config and hands back the publisher name and reference
		/// through out parameters, which are copied into the response.
		/// </summary>
		[ViewRoute("storefront/getPublisherInfo", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response GetPublisherInfo(Request<GetPublisherInfo> request)
		{
			GetPublisherInfoR responseObj = new GetPublisherInfoR();
			GetPublisherInfo data = request.Data;

			try
			{
				responseObj.LibraryConfig = Presenter.GetPublisherInfo(data.PublisherId, out string name, out Guid publisherRef);
				responseObj.Name = name;
				responseObj.PublisherRef = publisherRef;
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch Publisher Info.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion GetPublisherInfo
		#region GetUserStoreBalance

		/// <summary>
		/// Copies the balance, the title slot and query counts, and their prices from the presenter
		/// reply. The mapping sits inside the try, so a failed or null reply becomes an error
		/// response.
		/// </summary>
		[ViewRoute("storefront/getUserStoreBalance", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response GetUserStoreBalance(Request<DTO.Empty> request)
		{
			try
			{
				IGetUserStoreBalanceResponse response = Presenter.GetUserStoreBalance();
				GetUserStoreBalanceR responseObj = new GetUserStoreBalanceR
				{
					Balance = response.Balance,
					TitleSlots = response.TitleSlots,
					SavvyQueries = response.SavvyQueries,
					TitleSlotPrice = response.TitleSlotPrice,
					SavvyQueryPrice = response.SavvyQueryPrice
				};

				return request.Response(responseObj);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch Publisher Info.", ex);
				return request.ErrorResponse(ex);
			}
		}

		#endregion GetUserStoreBalance

		#region PurchaseUnitProduct

		/// <summary>
		/// Passes the transaction type and quantity to the presenter; nothing is returned on
		/// success.
		/// </summary>
		[ViewRoute("storefront/purchaseUnitProduct", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response PurchaseUnitProduct(Request<PurchaseUnitProduct> request)
		{
			PurchaseUnitProductR responseObj = new PurchaseUnitProductR();
			PurchaseUnitProduct data = request.Data;

			try
			{
				Presenter.PurchaseUnitProduct(data.TransactionType, data.Quantity);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion PurchaseUnitProduct

		#region CreateCreditPurchaseIntent

		/// <summary>
		/// Starts a credit purchase. There is no try block, so exceptions from socket creation or
		/// from the handler reach the caller.
		/// </summary>
		[ViewRoute("storefront/createCreditPurchaseIntent", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response CreateCreditPurchaseIntent(Request<CreateCreditPurchaseIntent> request)
		{
			CreateCreditPurchaseIntentR responseObj = new CreateCreditPurchaseIntentR();
			CreateCreditPurchaseIntent data = request.Data;
			
			if (PurchaseManager == null)
			{
				return request.ErrorResponse(
					Status.ReactError,
					"Could not create purchase intent! PurchaseManager is null.");
			}

			// A new socket with a fresh GUID is opened on every call and handed to the handler.
			// Its id is returned only on Android, Browser and iOS.
			Socket creditSocket = AuthorizedSession.CreateSocket(Guid.NewGuid(), "transaction_socket", 100);
			if ((App.Platform == Platform.Android) ||
				(App.Platform == Platform.Browser) || 
				(App.Platform == Platform.iOs))
			{
				responseObj.StorefrontSocketId = creditSocket.SocketId;
			}
			
			// A null intent leaves PaymentIntentId and ClientSecret unset, yet a normal response
			// is still returned.
			if (PurchaseManager.CreateCreditPurchaseIntent(
				    data.CreditPackId,
					creditSocket)
				is {} intentResponse)
			{
				responseObj.PaymentIntentId = intentResponse.PaymentIntentId;
				responseObj.ClientSecret = intentResponse.ClientSecret;
			}
			

			return request.Response(responseObj);
		}

		#endregion CreateCreditPurchaseIntent

		#region GetCreditPacks

		/// <summary>
		/// Takes no input. The handler is called inside the try, so any exception there, including
		/// one from a null handler, becomes an error response.
		/// </summary>
		[ViewRoute("storefront/getCreditPacks", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response GetCreditPacks(Request<GetCreditPacks> request)
		{
			GetCreditPacksR responseObj = new GetCreditPacksR();
			// nothing in body!
			try
			{
				// Without a connection, CreditPacks stays unset and a normal response is returned.
				if (App.Reachability.InternetConnectionStatus() != NetworkStatus.NotReachable)
				{
					responseObj.CreditPacks = PurchaseManager.GetCreditPacks();
				}
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not get credit packs.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}
		#endregion GetCreditPacks

		#region ExecuteCreditPurchase

		/// <summary>
		/// Completes a payment intent with the given payment method for a credit pack.
		/// </summary>
		[ViewRoute("storefront/executeCreditPurchase", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response ExecuteCreditPurchase(Request<ExecuteCreditPurchase> request)
		{
			ExecuteCreditPurchaseR responseObj = new ExecuteCreditPurchaseR();
			ExecuteCreditPurchase data = request.Data;
			
			if (PurchaseManager == null)
			{
				return request.ErrorResponse(
					Status.ReactError,
					"Could not execute purchase intent! PurchaseManager is null.");
			}

			IExecuteCreditPurchaseIntentResponse response = PurchaseManager.ExecuteCreditPurchaseIntent(
				data.PaymentMethod,
				data.PaymentIntentId,
				data.CreditPackId);

			// Success is true only when the handler reports StatusCode.Success; any other status
			// gives false, still inside a normal response.
			responseObj.Success = true;
			if (response.Status != StatusCode.Success)
			{
				responseObj.Success = false;
			}
			
			return request.Response(responseObj);
		}

		#endregion ExecuteCreditPurchase
		
		#region CalculateTaxes

		/// <summary>
		/// Returns the handler's tax amounts for the billing info and product; with no catch, its
		/// exceptions reach the caller.
		/// </summary>
		[ViewRoute("storefront/calculateTaxes", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response CalculateTaxes(Request<CalculateTaxes> request)
		{
			CalculateTaxesR responseObj = new CalculateTaxesR();
			CalculateTaxes data = request.Data;
			
			if (PurchaseManager == null)
			{
				return request.ErrorResponse(
					Status.ReactError,
					"Could not calculate taxes! PurchaseManager is null.");
			}

			ICalculateTaxesResponse taxAmounts = PurchaseManager.CalculateTaxes(data.BillingInfo, data.ProductId);
			responseObj.Taxes = taxAmounts.Taxes;
			
			return request.Response(responseObj);
		}

		#endregion CalculateTaxes

		#region GetSpotlightProducts

		/// <summary>
		/// Copies the publisher's spotlight listings into the response.
		/// </summary>
		[ViewRoute("storefront/getSpotlightProducts", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response GetSpotlightProducts(Request<GetSpotlightProducts> request)
		{
			GetSpotlightProductsR responseObj = new GetSpotlightProductsR();
			GetSpotlightProducts data = request.Data;

			try
			{
				IGetSpotlightProductsResponse response = Presenter.GetSpotlightProducts(data.PublisherId);
				responseObj.SpotlightProducts = response.StoreListings;
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch store listings.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion GetSpotlightProducts
		
		#region ValidateAffiliateCode
		
		[ViewRoute("storefront/validateAffiliateCode", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response ValidateAffiliateCode(Request<ValidateAffiliateCode> request)
		{
			ValidateAffiliateCodeR responseObj = new ValidateAffiliateCodeR();
			ValidateAffiliateCode data = request.Data;

			try
			{
				(long? affiliateCodeId, int? reductionAmount, int? reductionType) = Presenter.ValidateAffiliateCode(data.AffiliateCode, data.PublisherId);
				// The presenter returns three nullable values that are copied as they are, so
				// nulls reach the caller unchanged.
				responseObj.AffiliateCodeId = affiliateCodeId;
				responseObj.ReductionAmount = reductionAmount;
				responseObj.ReductionType = reductionType;
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Failed to get response for affiliate code validation.", ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}
		#endregion ValidateAffiliateCode
		#endregion View Handler Generated Methods
	}
}
