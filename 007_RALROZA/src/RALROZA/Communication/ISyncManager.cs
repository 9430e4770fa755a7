/*
 * Declares the client's server-facing contract: access and key checks for title versions, title
 * downloads and updates with progress reporting, store purchases and subscriptions, logins, user
 * form and announcement sync, chat-title calls and marketplace operations. Session and
 * ServerConnectionString are settable state shared by the connection. Many synchronous calls
 * return a typed response with the outcome in an out StatusCode, while others return the
 * StatusCode directly. DownloadTitleDangerous, StartUpdateDangerous and PostChat are asynchronous
 * and return their status inside the Task result. Download and update calls report
 * IDownloadStateInfoLocal values through an IProgress and take an ISocket.
 */
using System;
using System.Collections.Generic;
using Common.Communication;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Community;

namespace RALROZA.Communication
{
    public interface ISyncManager
    {
        /// <summary>
        /// Several calls below take an explicit sessionRef Guid as a parameter in addition to this
        /// property.
        /// </summary>
        Guid Session { get; set; }   // session token that identifies current connection 
        string ServerConnectionString { get; set; }   // allow override for testing porpoises

        /// <summary>
        /// RequestAccess needs both the title and version references, while CheckAccess needs only
        /// the version; both return the status directly rather than through an out parameter.
        /// </summary>
        StatusCode RequestAccess(Guid titleRef, Guid versionRef);

        StatusCode CheckAccess(Guid versionRef);

        /// <summary>
        /// The download state is passed by ref, so the caller's variable may end up pointing at a
        /// different state object after the call; progress reports that same state type.
        /// </summary>
        StatusCode DownloadTitle(ref Model.Interfaces.Configuration.IDownloadStateInfoLocal download, string pathToDownload,
            Model.Interfaces.Configuration.IConfiguration config, IFileManager mngr, IProgress<Model.Interfaces.Configuration.IDownloadStateInfoLocal> progress, ISocket socket); 
        /// <summary>
        /// Asynchronous variant that takes the state by value and adds an explicit target folder,
        /// version and title references; the status arrives as the Task result.
        /// </summary>
        System.Threading.Tasks.Task<StatusCode> DownloadTitleDangerous(Model.Interfaces.Configuration.IDownloadStateInfoLocal download, Guid versionRef, string targetFolder,
                IFileManager fmngr, Model.Interfaces.Configuration.IConfiguration config, IProgress<Model.Interfaces.Configuration.IDownloadStateInfoLocal> progress, ISocket socket, Guid titleRef);
       /// <summary>
       /// Returns nothing and has no out status, so callers see its effect only through what the
       /// implementation changes.
       /// </summary>
       void FetchTitleMappings(Model.Interfaces.ComPipeline.IComPipeLine com, Guid TitleRef, bool overrideHasRows);
        StatusCode GetBookShell(Model.Interfaces.Configuration.IDownloadStateInfoLocal download, Guid versionRef);    // request and load EXACTLY the parts we need to show the shell view
        IRequestProductsResponse GetIAPProducts(Guid publisherRef, string language, out StatusCode status);
        IRequestSubscribedResponse GetIAPSubscriptions(Guid publisherRef, string language, string token, DateTime lastUpdate, out DateTime serverTimestamp, out StatusCode status);
        /// <summary>
        /// Works per publisher: lastRequestDates, the out status and the out serverTimestamp are
        /// all dictionaries keyed by publisher reference, so each publisher's outcome is looked up
        /// separately.
        /// </summary>
        IEnumerable<ISubscribedPublisherInfo> GetAvailableTitles(IEnumerable<Guid> publisherRefs, Dictionary<Guid, DateTime> lastRequestDates,
                                                                        string language, out Dictionary<Guid, StatusCode> status, 
                                                                        out Dictionary<Guid, DateTime> serverTimestamp);

        /// <summary>
        /// Compares two book versions and, besides the instruction collection, splits row ids into
        /// three out sets for insert, delete and modify.
        /// </summary>
        IUpdateInstructionCollection GetUpdateDataAndSetHashes(Guid oldBookRef, Guid newBookRef, out HashSet<int> Insert, out HashSet<int> Delete, out HashSet<int> Modify);

        /// <summary>
        /// Takes the current download state and returns a state for the caller to carry into the
        /// next call, with that chunk's outcome in the out status.
        /// </summary>
        Model.Interfaces.Configuration.IDownloadStateInfoLocal HandleNextChunk(Model.Interfaces.Configuration.IDownloadStateInfoLocal download, Model.Interfaces.ComPipeline.IComPipeLine com, Guid versionRef, out StatusCode status);

        /// <summary>
        /// Reports the wire status as StatCode rather than StatusCode, and also returns the user
        /// session status through an out parameter.
        /// </summary>
        IPutActivityResponse PutActivities(IEnumerable<IActivity> actList, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Purchase calls from here on identify the session through an explicit sessionRef
        /// parameter.
        /// </summary>
        IPutCancelIntentResponse PutCancelIntent(Guid sessionRef, Guid transactionRef, out StatusCode status);

        /// <summary>
        /// Returns nothing, so the caller receives no status from this operation.
        /// </summary>
        void PutOperation(Operation op, object jsonArgs);
        /// <summary>
        /// Carries the full store transaction: codes, price, locale, quantity, start and end dates,
        /// subscription period, receipt bytes and session reference.
        /// </summary>
        IPutPurchaseResponse PutPurchase(Guid publisherRef, int storeId, string transactionId, string masterCode, string productCode, float price, string locale, int quantity, DateTime startDate, DateTime endDate, short subscriptionDuration, int durationInterval, byte[] receipt, Guid sessionRef, out StatusCode status);
        /// <summary>
        /// Confirms a transaction by both the server transaction reference and the store
        /// transaction id, together with the receipt bytes.
        /// </summary>
        IPutPurchaseConfirmResponse PutPurchaseConfirm(Guid sessionRef, Guid transactionRef, int storeId, string transactionId, byte[] receipt, out StatusCode status);
        IPutPurchaseIntentResponse PutPurchaseIntent(Guid sessionRef, Guid publisherRef, int storeId, string productCode, out StatusCode status);
        /// <summary>
        /// The global qualifier avoids a clash with a Common namespace under RALROZA.
        /// </summary>
        global::Common.Communication.IPutCreditPurchaseIntentResponse PutCreditPurchaseIntent(Guid sessionRef, Guid publisherRef, int storeId, string creditPackId, out StatusCode status);
        /// <summary>
        /// Takes a password that is already salted, so salting happens before this call.
        /// </summary>
        IPutHashResponse PutSession(Guid sessionRef, string saltedPassword, out StatusCode status);

        Guid RequestDeviceIdentifier();

        /// <summary>
        /// Returns both the key and its checksum through out strings; the key shares its name with
        /// the iebKey parameter the book loading methods take.
        /// </summary>
        StatusCode RequestKey(Guid versionRef, out string iebKey, out string checksum);

        IRequestPreUserResponse RequestPreUser(Guid publisherRef, out StatusCode status);

        /// <summary>
        /// Sends raw receipt bytes for one store and publisher to restore earlier purchases.
        /// </summary>
        IPutAppReceiptResponse RestorePurchases(int storeId, byte[] receipt, Guid publisherRef, out StatusCode status);
        /// <summary>
        /// Two overloads with different parameter orders: this one needs a session reference and a
        /// non-null password, the other drops the session and allows a null password. The out
        /// status and token also sit at different positions, so arguments must be matched
        /// carefully.
        /// </summary>
        IProviderLoginResponse RunLogin(Guid sessionRef, string username, string password, string deviceId, int width, int height, string deviceDescription, out StatusCode status, AuthProviderType provider, string? token, string? platform, string? appVersion);
        IProviderLoginResponse RunLogin(string username, string? password, string deviceId, int width, int height, string deviceDescription, string? token, out StatusCode status, AuthProviderType provider, string? platform, string? appVersion);

        IRequestSplashResponse SplashRequest(Guid TitleRef);

        /// <summary>
        /// Synchronous update with an out status; StartUpdateDangerous is the asynchronous
        /// counterpart that also takes a target folder and file manager.
        /// </summary>
        void StartUpdate(Model.Interfaces.ComPipeline.IComPipeLine com, Model.Interfaces.Configuration.IDownloadStateInfoLocal download, Model.Interfaces.Configuration.IConfiguration config, out StatusCode status, IProgress<Model.Interfaces.Configuration.IDownloadStateInfoLocal> progress, ISocket socket);

        IRequestTransactionRefResponse TransactionReferenceRequest(Guid publsherRef, int storeID, string productCode, out StatusCode status);

        /// <summary>
        /// Both trailing action lists default to null, so callers may omit them.
        /// </summary>
        StatusCode UploadNewActions(Model.Interfaces.Configuration.IDownloadStateInfoLocal downloadInfo, IProgress<Model.Interfaces.Configuration.IDownloadStateInfoLocal> progress, Model.Interfaces.Configuration.IConfiguration config, Model.Interfaces.MetaUserContent.IMetaUserContent metaUserContent,
           Model.Interfaces.UserContent.IUserContent userContent, Model.Interfaces.Configuration.IUser user, List<IMetaActionsData> endList = null, List<IMetaActionsData> initialList = null);

        /// <summary>
        /// This overload fetches the new version's response and hands it back through out, so a
        /// caller can reuse it with the overload below.
        /// </summary>
        bool IsMigrationAvailable(Guid oldVersion, Guid newVersion, out IRequestMigratableUCDownloadResponse newVerResponse);
        bool IsMigrationAvailable(Guid oldVersion, IRequestMigratableUCDownloadResponse newVersionResponse);
        System.Collections.Generic.HashSet<Guid> GetUcIdentifiers(Guid versionRed);

        /// <summary>
        /// Takes a path to the log files rather than their contents, along with the settings
        /// target, comments, publisher and a fatal flag.
        /// </summary>
        StatusCode PutLogs(string pathToLogs, SettingsTarget currentConfig, string comments, Guid publisherRef, bool isFatal);

        /// <summary>
        /// Unlike RunLogin, this takes an auth token and a publisher reference but no password,
        /// plus an optional tenant override.
        /// </summary>
        ISsoLoginResponse RunSsoLogin(Guid sessionRef, string username, string deviceId, int width, int height, string deviceDescription, out StatusCode status, string authToken, Guid publisherRef, string? tenantOverride, string? platform, string? appVersion);

        IPutUserFormAttachmentUploadResponse UploadUserFormAttachments(Guid titleRef, Guid userFormSubmissionRef, IEnumerable<IUserFormSubmissionAttachment> attachments) ;
        /// <summary>
        /// The three dictionaries are keyed by Guid, relating each submission to its titles, its
        /// version reference and its form definition reference.
        /// </summary>
        StatusCode UploadUserFormSubmissions(IEnumerable<IUserFormSubmission> submissions, Dictionary<Guid, IEnumerable<Guid>> submissionToTitles, Dictionary<Guid, Guid> submissionToVersionRef, Dictionary<Guid, Guid> userFormDefinitionRef);
        IPutUserFormAttachmentDownloadResponse DownloadUserFormAttachments(Guid titleRef, Guid userFormSubmissionRef);
        /// <summary>
        /// Takes the last community sync time, as DownloadAnnouncements does.
        /// </summary>
        IPutUserFormsDownloadResponse DownloadUserFormSubmissions(Guid titleRef, DateTime lastCommunitySync);
        StatusCode UploadUserReadReceipt(Guid userFormSubmissionRef, Guid titleRef);
        /// <summary>
        /// Unlike GetAvailableTitles, this takes a batch value rather than request dates and
        /// returns info for a single publisher.
        /// </summary>
        ISubscribedPublisherInfo FlowNextNAvailableTitles(Guid publisherRef, ObdevexBatch batch, out StatusCode status);
        StatusCode DeleteHistory(Guid versionRef);
        /// <summary>
        /// Takes the brand key and the time of the last update.
        /// </summary>
        IGetLibraryConfigResponse GetLibraryConfig(string brandKey, DateTime lastUpdated);
        IGetUserPermissionsResponse GetUserPermissions(int userId, out StatusCode status);
        System.Threading.Tasks.Task<StatusCode> StartUpdateDangerous(Model.Interfaces.ComPipeline.IComPipeLine com, Model.Interfaces.Configuration.IDownloadStateInfoLocal download, Model.Interfaces.Configuration.IConfiguration config, IProgress<Model.Interfaces.Configuration.IDownloadStateInfoLocal> progress, ISocket socket, string targetFolder, IFileManager fmngr);
        IGetGlobalNotesForVersionResponse GetGlobalNotesForVersion(Guid versionRef, DateTime lastSync, out StatusCode status);
        /// <summary>
        /// Sends one note together with its ranges for a version, the counterpart of
        /// GetGlobalNotesForVersion above.
        /// </summary>
        IPutGlobalNoteResponse PutGlobalNote(Guid versionRef, IGlobalNote note, IEnumerable<IGlobalNoteRange> ranges, out StatusCode status);

        // Cogniclass
        System.Threading.Tasks.Task<(System.IO.Stream? resultStream, StatusCode status)> PostChat(Common.Professor.IChatRequest data, System.Net.Http.HttpClient professorClient);
        /// <summary>
        /// Uploads a user's book as raw bytes with a display name and a file name.
        /// </summary>
        IUploadUserBookResponse UploadUserBook(string dataBookName, byte[] dataBookBytes, string fileName, out StatusCode status);
        IGetProcessingUserTitlesResponse GetProcessingUserTitles(out StatusCode status);
        IDeleteUserTitleResponse DeleteUserTitle(Guid userUploadedTitleRef, out StatusCode status);
        IGetChatTitlesResponse GetChatTitles();
        IGetChatModelsResponse GetChatModels();
        /// <summary>
        /// ProcessBook and GetChatTitleState both work on a version reference and have no out
        /// status, so any outcome is carried in their responses.
        /// </summary>
        IPostProcessBookR ProcessBook(Guid versionRef);
        IGetChatTitleStateResponse GetChatTitleState(Guid versionRef);
        IGetAnnouncementsResponse DownloadAnnouncements(DateTime lastCommunitySync, Guid publisherRef);
        IGetAnnouncementAttachmentsResponse DownloadAnnouncementAttachments(Guid announcementRef);
        IGetAnnouncementScoresResponse FetchAnnouncementScores(Guid publisherRef);
        StatusCode UploadAnnouncementReadReceipt(Guid announcementRef);
        /// <summary>
        /// Identifies the announcement by a numeric id, whereas the other announcement calls use a
        /// Guid reference.
        /// </summary>
        IPutAnnouncementCommentUploadResponse SaveComment(string comment, long announcementId);
        IPutAnnouncementRatingResponse SubmitAnnouncementRating(short rating, Guid announcementRef);
        
        // Commerce and Marketplace
        IGetStoreListingProductsResponse GetStoreListingProducts(long? publisherId, ObdevexAction action, int batchSize, int index, StorefrontSorting sorting, string filter);
        IGetStoreListingResponse GetStoreListing(Guid storeListingRef);
        /// <summary>
        /// The sale reference and affiliate code id are nullable, so a purchase can be made with
        /// neither.
        /// </summary>
        IPurchaseProductResponse PurchaseProduct(Guid storeListingRef, Guid storeListingTermRef, Guid? storeListingSaleRef, long? affiliateCodeId);
        ISubmitProductReviewResponse SubmitProductReview(Guid storeListingRef, string reviewText, int rating);
        ISearchStoreListingsResponse SearchStoreListings(string query);
        IGetActiveLicencesResponse GetActiveLicences();
        IHideLicenceResponse HideLicence(long licenceId);
        IDeleteLicenceResponse DeleteLicence(long licenceId);
        IGetSpotlightProductsResponse GetSpotlightProducts(long? publisherId);
        IGetPublisherInfoResponse GetPublisherInfo(int publisherId);
        IGetUserStoreBalanceResponse GetUserStoreBalance();
        /// <summary>
        /// The global qualifier reaches the top-level Common namespace, as
        /// PutCreditPurchaseIntent's return type does.
        /// </summary>
        IPurchaseUnitProductResponse PurchaseUnitProduct(global::Common.Utility.TransactionType dataTransactionType, int dataQuantity);
        /// <summary>
        /// Unlike INativePurchaseHandler.GetCreditPacks, this one takes a target marketplace.
        /// </summary>
        IGetCreditPacksResponse GetCreditPacks(Marketplace targetMarketplace);
        /// <summary>
        /// Two overloads: this one identifies the payment by method and payment intent id, the
        /// other by a transaction id; both take a marketplace and report status through out.
        /// </summary>
        IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntent(Guid sessionRef, string paymentMethod, string paymentIntentId, string creditPackId, Marketplace market, out StatusCode status);
        IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntent(Guid sessionRef, string creditPackId, string transactionId, Marketplace market, out StatusCode status);
        /// <summary>
        /// Same signature as INativePurchaseHandler.CalculateTaxes.
        /// </summary>
        ICalculateTaxesResponse CalculateTaxes(Dictionary<string, string> billingInfo, string productId);
        IValidateAffiliateCodeResponse ValidateAffiliateCode(string affiliateCode, long publisherId);
        /// <summary>
        /// Returns only a status, with no typed response.
        /// </summary>
        StatusCode CreateUserAccount(string email, string password, bool promoConsent, bool privacyConsent);
        StatusCode ForgotPasswordReset(string email);
    }
}
