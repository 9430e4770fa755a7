/*
 * Wraps the sync manager's storefront, licence, balance and affiliate calls for the presentation
 * layer. Many methods forward one request and return a field of the response, and a few throw a
 * plain Exception on a non-success status instead. Two methods work on data locally. SortCells
 * asks configuration for cell objects and numbers them into a window of positions for paged
 * display. ParseTitleThumbnails picks one cover image per title from serialized version metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;
using RALROZA.Model.Interfaces.Configuration;
using Common.StoreFront;
using Communication;
using Communication.DTO;
using Interfaces.Model.Configuration;
using Common.Utility;
using RALROZA.Utility.Enums;
using Common.Communication;

namespace Presenter
{
    public class StorefrontPresenter
    {
        readonly IConfiguration configuration;
        readonly ISyncManager syncManager;

        public StorefrontPresenter(ISyncManager syncManager, IConfiguration config)
        {
            this.syncManager = syncManager;
            this.configuration = config;
        }

        /// <summary>
        /// A null response or null product list yields an empty list and a productCount of 0, so
        /// callers get a usable result without a status check. Otherwise productCount comes from
        /// response.ProductCount, not from the number of items returned.
        /// </summary>
        public IEnumerable<IStoreListingProductInfo> GetStoreListingProducts(long? publisherId, ObdevexAction action, int batchSize, int index, StorefrontSorting sorting, out int productCount, string filter = "")
        {
            var response = syncManager.GetStoreListingProducts(publisherId, action, batchSize, index, sorting, filter);
            if (response != null && response.StoreProductInfos != null)
            {
                productCount = response.ProductCount;
                return response.StoreProductInfos;
            }
            else
            {
                productCount = 0;
                return new List<StoreListingProductInfo>();
            } 
        }

        public IStoreListingComm GetStoreListing(Guid storeListingRef)
        {
            var response = syncManager.GetStoreListing(storeListingRef);
            return response.StoreListing;
        }

        public void PurchaseProduct(Guid storeListingRef, Guid storeListingTermRef, Guid? storeListingSaleRef, long? affiliateCodeId)
        {
            syncManager.PurchaseProduct(storeListingRef, storeListingTermRef, storeListingSaleRef, affiliateCodeId);
        }

        public void SubmitProductReview(Guid storeListingRef, string review, int rating)
        {
            syncManager.SubmitProductReview(storeListingRef, review, rating);
        }

        public IEnumerable<IStoreListing> SearchStoreListings(string query)
        {
            var response = syncManager.SearchStoreListings(query);
            return response.StoreListings;
        }

        public IEnumerable<ILicenceTitles> GetActiveLicences()
        {
            var response = syncManager.GetActiveLicences();
            return response.LicenceTitles;
        }

        public void HideLicence(long licenceId)
        {
            syncManager.HideLicence(licenceId);
        }

        public void DeleteLicence(long licenceId)
        {
            syncManager.DeleteLicence(licenceId);
        }

        /// <summary>
        /// Returns SortCells' result copied into a new list; the numbering itself happens inside
        /// SortCells.
        /// </summary>
        public IEnumerable<IStoreListingCell> GetFlowedStoreListings(IEnumerable<IStoreListingProductInfo> productInfos, ObdevexBatch batch, int productCount)
        {
            return SortCells(productInfos, batch, productCount).ToList();
        }

        private IEnumerable<IStoreListingCell> SortCells(IEnumerable<IStoreListingProductInfo> productInfos, ObdevexBatch batch, int productCount)
        {
            var cells = configuration.GetStoreListingCells(productInfos);

            // The starting index follows the paging direction. MoreForward starts at 0 when
            // TargetMainId is 0, otherwise one past it: TargetMainId 19 gives 20. MoreBack steps
            // back one batch: TargetMainId 40 with BatchSize 20 gives 20. Any other action starts
            // at 0.
            int index = 0;
            if (batch.Action == ObdevexAction.MoreForward)
            {
                index = batch.TargetMainId == 0 ? 0 : batch.TargetMainId + 1;
            }
            else if (batch.Action == ObdevexAction.MoreBack)
            {
                index = batch.TargetMainId - batch.BatchSize;
            }

            List<IStoreListingCell> storeListingCells = cells.ToList();
            // Every cell shares the same bounds, 0 to productCount - 1. With productCount 0,
            // IndexLast becomes -1.
            int lastIndex = (productCount - 1);

            foreach (var cell in storeListingCells)
            {
                // The cast requires the configuration to return StoreListingCell instances from
                // RALROZA.Model.sqlitenet. Any other implementation throws InvalidCastException.
                var c = (RALROZA.Model.sqlitenet.Configuration.StoreListingCell)cell;
                c.IndexFirst = 0;
                c.IndexLast = lastIndex;
                // Indices run consecutively in the order configuration returned the cells, so a
                // start of 20 with five cells gives 20 through 24.
                c.Index = index;
                index++;
            }

            return storeListingCells;
        }

        /// <summary>
        /// The out values are set only on success, and any other status throws. The as cast returns
        /// null when the response's LibraryConfig is not a LibraryConfigComm.
        /// </summary>
        public LibraryConfigComm GetPublisherInfo(int publisherId, out string name, out Guid publisherRef)
        {
            var response = syncManager.GetPublisherInfo(publisherId);
            if (response.Status == RALROZA.Common.StatusCode.Success)
            {
                name = response.Name;
                publisherRef = response.PublisherRef;
                return response.LibraryConfig as LibraryConfigComm;
            }
            throw new Exception("Failed to get publisher info.");
        }

        public IGetUserStoreBalanceResponse GetUserStoreBalance()
        {
            var response = syncManager.GetUserStoreBalance();
            if (response.Status != RALROZA.Common.StatusCode.Success)
            {
                throw new Exception("Failed to get user store balance.");
            }
            return response;
        }

        /// <summary>
        /// Maps each title reference to the cover image of its latest-dated version that has a
        /// non-empty cover. Titles where no version qualifies get no entry. Example: versions A
        /// (cover, date d1), B (no cover, later date) and C (cover, date after d1) leave C's cover.
        /// </summary>
        public Dictionary<Guid, byte[]> ParseTitleThumbnails(IEnumerable<ISubscribedInfo> associatedTitles)
        {
            var versionConverter = new RowSerializer();

            var titleThumbnails = new Dictionary<Guid, byte[]>();
            foreach (var title in associatedTitles)
            {
                var latestVersionDate = DateTime.MinValue;
                foreach (var version in title.Versions)
                {
                    // The metadata must deserialize to a VersionMeta. Otherwise the as cast yields
                    // null and the next line throws NullReferenceException.
                    var versionMeta = versionConverter.Deserialize(TableRef.VersionMeta, version.MetaData) as VersionMeta;
                    if (versionMeta.CoverImage == null || versionMeta.CoverImage.Length == 0)
                    {
                        continue;
                    }
                    // A version with no Date fails this comparison and is skipped. A version dated
                    // the same as the current best does not replace it, so among equal dates the
                    // first one seen wins.
                    if (!(versionMeta.Date > latestVersionDate))
                    {
                        continue;
                    }
                    latestVersionDate = versionMeta.Date.Value;
                    // Adds the first qualifying cover and overwrites it whenever a later-dated
                    // version appears.
                    if (!titleThumbnails.ContainsKey(title.TitleRef))
                    {
                        titleThumbnails.Add(title.TitleRef, versionMeta.CoverImage);
                    }
                    else
                    {
                        titleThumbnails[title.TitleRef] = versionMeta.CoverImage;
                    }
                }
            }

            return titleThumbnails;
        }

        /// <summary>
        /// Throws on any non-success status and returns nothing on success.
        /// </summary>
        public void PurchaseUnitProduct(TransactionType dataTransactionType, int dataQuantity)
        {
            var res = syncManager.PurchaseUnitProduct(dataTransactionType, dataQuantity);
            if (res.Status != RALROZA.Common.StatusCode.Success)
            {
                throw new Exception("Failed to purchase unit product.");
            }
        }

        public IGetSpotlightProductsResponse GetSpotlightProducts(long? publisherId)
        {
            return syncManager.GetSpotlightProducts(publisherId);
        }

        public IEnumerable<ICreditPack> GetCreditPacks(Marketplace targetMarketplace)
        {
            var response = syncManager.GetCreditPacks(targetMarketplace);
            return response.CreditPacks;
        }

        /// <summary>
        /// Returns the response's three nullable values as they are. No status check is made, so a
        /// rejected code shows only through what these fields hold.
        /// </summary>
        public (long?, int?, int?) ValidateAffiliateCode(string affiliateCode, long publisherId)
        {
            IValidateAffiliateCodeResponse response = syncManager.ValidateAffiliateCode(affiliateCode, publisherId);
            return (response.AffiliateCodeId, response.ReductionAmount, response.ReductionType);
        }
    }
}
