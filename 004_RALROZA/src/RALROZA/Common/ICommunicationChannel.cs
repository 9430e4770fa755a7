/*
 * Declares the calls a client makes to the server: login and session calls, book, chunk and row
 * transfer, user-content sync, purchases and store listings, user forms, announcements, chat, and
 * licences. Each method takes a protocol id and, for most, a session Guid, and returns a typed
 * response object. Most also report the wire status and the user's session state through two out
 * parameters. A few depart from that shape: the raw file download returns an HTTP response
 * directly, the publisher title listings report only the wire status, and the chat post is
 * asynchronous and returns its stream and status together. The channel also exposes a settable
 * server connection string and a read-only row serializer.
 */
using Common.Communication;
using Common.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using RALROZA.Common.Professor;

namespace RALROZA.Common
{
    /// <summary>
    /// Out parameters must be assigned by every implementation before it returns normally, so
    /// callers can read wireStat and sessionInfo after any call that completes without throwing.
    /// </summary>
    public interface ICommunicationChannel
    {
        string ServerConnectionString { get; set; }

        /// <summary>
        /// This property is read-only, yet every request method below still takes its protocol id
        /// as an explicit argument rather than reading it.
        /// </summary>
        int ProtocolId { get; }

        /// <summary>
        /// Read-only, so callers can use the channel's serializer but cannot replace it through
        /// this interface.
        /// </summary>
        IRowSerializer SerializerTool { get; }


        #region Core Interface    

        /// <summary>
        /// licenceReference defaults to Guid.Empty when omitted. A call made through this interface
        /// uses this declared default even if an implementation declares a different one.
        /// </summary>
        ILoginResponse LoginRequest(
            int protocolId,
            Guid sessionRef,
            string deviceId, 
            string description,
            string userName, 
            string password, 
            int aspect1, 
            int aspect2, 
            string appConfigId,
            out StatCode wireStat, 
            out UserSessionStatusValues sessionInfo, 
            Guid licenceReference = new Guid());

        /// <summary>
        /// Same shape as LoginRequest plus an external token and a required AuthProviderType;
        /// licenceReference again defaults to Guid.Empty.
        /// </summary>
        IProviderLoginResponse ProvLoginRequest(int protocolId, Guid sessionRef, string deviceId, string description, string userName, string password, int aspect1, int aspect2,
            string appConfigId, string token, out StatCode wireStat, out UserSessionStatusValues sessionInfo, AuthProviderType provider, Guid licenceReference = new Guid());

        /// <summary>
        /// Takes the device as a Guid, where the login calls take a string, and the target user as
        /// a long; it returns the same response type as ProvLoginRequest.
        /// </summary>
        IProviderLoginResponse ImpersonateAccountRequest(int protocolId, Guid sessionRef, Guid deviceId, long targetUserId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutHashResponse PutHash(int protocolId, Guid sessionRef, string hash, out StatCode wireStat,
                                                     out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Sends the whole log body as one string with a publisher Guid; isFatal marks the log as
        /// fatal.
        /// </summary>
        IPutLogResponse PutAppLog(int protocolId, Guid sessionRef, string logFileBody, Guid publisherRef, bool isFatal, out StatCode wireStat,
                                                     out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Sends a batch of IActivity records in a single request.
        /// </summary>
        IPutActivityResponse PutActivity(int protocolId, Guid sessionRef, IEnumerable<IActivity> activity,
                                                         out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// jsonArgs is typed as object, so the compiler checks nothing about what is passed
        /// alongside the Operation.
        /// </summary>
        IPutOperationResponse PutOperation(int protocolId, Guid sessionRef, Operation completedOp, object jsonArgs,
                                                           out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// versionRef comes before sessionRef here, the reverse of GetActionTables and
        /// PutVersionRequest. Both are Guid, so swapped arguments still compile.
        /// </summary>
        IRequestBookResponse BookRequest(int protocolId, Guid versionRef, Guid sessionRef,
                                                         out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// endRange precedes startRange in the parameter list, so with positional arguments a range
        /// from 0 to 99 is passed as 99 first, then 0.
        /// </summary>
        IRequestChunkResponse ChunkRequest(int protocolId, Guid versionRef, Guid sessionRef, int endRange,
                                                           int startRange, TableRef tableIds, out StatCode wireStat,
                                                           out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Minimal call that carries only the protocol id and the session.
        /// </summary>
        IRequestTestResponse TestRequest(int protocolId, Guid sessionRef, out StatCode wireStat,
                                                         out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Uses the same endRange-then-startRange order as ChunkRequest. Rows travel as
        /// ICorrelatedIds, each pairing a row Id with per-table byte UIDs.
        /// </summary>
        IPutChunkResponse PutChunkRequest(int protocolId, Guid versionRef, Guid sessionRef, int endRange, int startRange, TableRef tableId, IEnumerable<ICorrelatedIds> rows,
                                                          out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        /// <summary>
        /// Addressed by title Guid rather than version Guid; PutPanTitleRequest sends the matching
        /// data as raw bytes.
        /// </summary>
        IRequestPanTitleResponse PanTitleRequest(int protocolId, Guid titleRef, Guid sessionRef, TableRef tableIds, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutPanTitleResponse PutPanTitleRequest(int protocolId, Guid titleRef, Guid sessionRef, TableRef tableIds, byte[] data, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Table shells for a version are uploaded as a single byte array.
        /// </summary>
        IPutTableShellsResponse PutTableShellsRequest(int protocolId, Guid versionRef, Guid sessionRef, byte[] data, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Despite the Get prefix, it takes a change list and a timestamp and returns
        /// IPutUCUploadResponse, the same type PutUCUpload returns.
        /// </summary>
        IPutUCUploadResponse GetActionTables(int protocolId, Guid sessionRef, Guid versionRef, IEnumerable<IMetaActionsData> changeList, DateTime timestamp, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// versionStatus is a raw short rather than an enum, so any short value compiles; metaData
        /// travels as bytes.
        /// </summary>
        IPutVersionResponse PutVersionRequest(int protocolId, Guid sessionRef, Guid versionRef, Guid titleRef, string name, short versionStatus, byte[] metaData, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Identifies an update by its starting and resulting version Guids, the same pair that
        /// ICommonUpdateCollection carries and that PutUpdateRequest sends with its instruction
        /// bytes.
        /// </summary>
        IRequestUpdateResponse UpdateRequest(int protocolId, Guid sessionRef, Guid startingVersionRef, Guid resultingVersionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutUpdateResponse PutUpdateRequest(int protocolId, Guid sessionRef, Guid startingVersionRef, Guid resultingVersionRef, byte[] instructions, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// rowIds is a plain IEnumerable, so nothing in the signature rules out an empty list or
        /// repeated ids.
        /// </summary>
        IRequestRowsResponse RequestRows(int protocolId, Guid versionRef, Guid sessionRef, IEnumerable<int> rowIds,
            TableRef tableId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Takes both a title and a version Guid, whereas PutCheckAccessRequest takes only the
        /// title.
        /// </summary>
        IRequestAccessResponse RequestAccess(int protocolId, Guid titleRef, Guid versionRef, Guid sessionRef,
                                                             out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// One of the few calls with no session Guid.
        /// </summary>
        IRequestDevIdResponse DeviceIdRequest(int protocolId, out StatCode wireStat,
                                                          out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Takes the previous sync time, whereas RequestMigratableUCDownload takes no time at all.
        /// </summary>
        IRequestUCDownloadResponse RequestUCDownload(int protocolId, Guid versionRef, Guid sessionRef,
                                                                     DateTime lastSyncTime,
                                                                     out StatCode wireStat,
                                                                     out UserSessionStatusValues sessionInfo);

        IRequestMigratableUCDownloadResponse RequestMigratableUCDownload(int protocolId, Guid versionRef, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
                             
        /// <summary>
        /// Changes are split into three sequences of IUCTableRows, for new, modified and deleted
        /// rows, sent with a server timestamp.
        /// </summary>
        IPutUCUploadResponse PutUCUpload(int protocolId, Guid versionRef, Guid sessionRef, DateTime serverTimeStamp, IEnumerable<IUCTableRows> newRows, IEnumerable<IUCTableRows> modifiedRows, IEnumerable<IUCTableRows> deletedRows,
                                                         out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Returns the raw HttpWebResponse with no StatCode or session outputs, so status must be
        /// read from the response itself. HttpWebResponse is IDisposable and should be disposed
        /// after use. The offset and count are long, which lets them address positions past
        /// 2147483647 bytes, the int maximum.
        /// </summary>
        HttpWebResponse FileRequestDL(int protocolId, Guid versionRef, Guid sessionRef, int selector, long startingOffset,
                                                      long byteCount);
        /// <summary>
        /// Takes the same selector argument as FileRequestDL but returns a typed response with the
        /// usual status outputs.
        /// </summary>
        IRequestFileResponse FileRequest(int protocolId, Guid versionRef, Guid sessionRef, int selector, out StatCode wireStat,
                                                         out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Sends a title name, a parent Guid, a TitleStatus, and publication and expiration dates.
        /// </summary>
        IPutTitleResponse PutTitleRequest(int protocolId, Guid sessionRef, string name, Guid parentRef,
                                                          TitleStatus status, DateTime publicationDate,
                                                          DateTime expirationDate, out StatCode wireStat,
                                                          out UserSessionStatusValues sessionInfo);

        IRequestBuildShellResponse RequestBuildShell(int protocolId, Guid sessionRef, Guid versionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Same as RequestBuildShell plus a timeout in milliseconds, so passing 30000 allows thirty
        /// seconds.
        /// </summary>
        IRequestBuildShellResponse RequestBuildShellTimeout(int protocolId, Guid sessionRef, Guid versionRef, int timeoutMilliseconds, out StatCode wireStat, out UserSessionStatusValues sessionInfo); 

        #endregion

        /// <summary>
        /// Sends store purchase details: price as a float, an active period from startDate to
        /// endDate, and the store receipt as raw bytes.
        /// </summary>
        IPutPurchaseResponse PutPurchaseRequest(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, string transactionId,
                                                string masterCode, string productCode, float price, string locale, int quantity, DateTime startDate, DateTime endDate, byte[] receipt,
                                                out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IRequestProductsResponse ProductsRequest(int protocolId, Guid sessionRef, Guid publisherRef, string language,
                                                 out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IRequestSubscribedResponse SubscribedRequest(int protocolId, Guid sessionRef, Guid publisherRef, string language, string token, DateTime lastUpdate, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Unlike most calls here, it returns only wireStat and no session status.
        /// GetNextNTitlesRequest shares that shape and takes a batch byte array.
        /// </summary>
        IRequestPublisherTitlesResponse PublisherTitlesRequest(int protocolId, Guid sessionRef, Guid publisherRef, DateTime lastRequestDate, string language, out StatCode wireStat);

        IRequestNextNPublisherTitlesResponse GetNextNTitlesRequest(int protocolId, Guid sessionRef, Guid publisherRef,
                                                                   Byte[] batch, out StatCode wireStat);

        IPutPurchaseIntentResponse PutPurchaseIntentRequest(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, string productCode, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Credit-pack counterpart of PutPurchaseIntentRequest, identified by creditPackId instead
        /// of productCode.
        /// </summary>
        IPutCreditPurchaseIntentResponse PutCreditPurchaseIntentRequest(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, string creditPackId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Identifies the purchase by a transactionRef Guid, and also sends the store's
        /// transactionId string and the receipt bytes; PutCancelIntentRequest uses the same Guid.
        /// </summary>
        IPutPurchaseConfirmResponse PutPurchaseConfirmRequest(int protocolId, Guid sessionRef, Guid transactionRef, int storeId, string transactionId, byte[] receipt, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutCancelIntentResponse PutCancelIntentRequest(int protocolId, Guid sessionRef, Guid transactionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Needs only a publisher Guid and no session.
        /// </summary>
        IRequestPreUserResponse RequestPreUser(int protocolId, Guid publisherRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutAppReceiptResponse PutAppReceiptRequest(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, byte[] appReceipt, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IRequestTransactionRefResponse TransactionReferenceRequest(int protocolId, Guid sessionRef, int storeId, Guid publisherRef, string productCode, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Addressed by transaction Guid alone, with no session.
        /// </summary>
        IRequestTransactionDetailsResponse TransactionDetailsRequest(int protocolId, Guid transactionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IRequestAccessCheckResponse PutCheckAccessRequest(int protocolId, Guid titleRef, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Single sign-on login: there is no password, and an authToken, a required provider, a
        /// publisher Guid and a tenantOverride string take its place.
        /// </summary>
        ISsoLoginResponse SsoLoginRequest(int protocolId, Guid sessionRef, string deviceId, string description, string userName,
            int aspect1, int aspect2, string appConfigId, string authToken,
            out StatCode wireStat, out UserSessionStatusValues sessionInfo, AuthProviderType provider, Guid publisherRef, string tenantOverride);

        /// <summary>
        /// Each dictionary is keyed by submission Guid and maps to that submission's titles, its
        /// version and its form definition, respectively; sessionRef comes after the collections
        /// here.
        /// </summary>
        IPutUserFormsUploadResponse PutUserFormSubmissionsRequest(int protocolId,
            IEnumerable<IUserFormSubmission> userSubmissions, Dictionary<Guid, IEnumerable<Guid>> SubmissionToTitles,
            Dictionary<Guid, Guid> SubmissionToVersionRef, Guid sessionRef, Dictionary<Guid, Guid> submissionToUserFormDefinitionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutUserFormsDownloadResponse PutUserFormSubmissionsDownloadRequest(int protocolId, Guid titleRef,
            DateTime lastSyncDate, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Attachments are addressed by a submission Guid plus its title Guid; the upload below
        /// adds the attachment sequence.
        /// </summary>
        IPutUserFormAttachmentDownloadResponse PutUserFormAttachmentDownloadRequest(int protocolId, Guid sessionRef,
            Guid userFormSubmissionRef, Guid titleRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutUserFormAttachmentUploadResponse PutUserFormAttachmentUploadRequest(int protocolId, Guid sessionRef,
            Guid userFormSubmissionRef, Guid titleRef, IEnumerable<IUserFormSubmissionAttachment> submissionAttachments, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        /// <summary>
        /// Takes the same submission and title Guids as the attachment calls.
        /// </summary>
        IPutUserReadReceiptUploadResponse PutUserReadReceiptUploadRequest(int protocolId, Guid sessionRef,
            Guid userFormSubmissionRef, Guid titleRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// targetUserId is a long, as in ImpersonateAccountRequest; the redemption call below takes
        /// only the session.
        /// </summary>
        IRegisterOfflinePackageResponse PutOfflinePackageRegistrationRequest(int protocolId, Guid sessionRef, long targetUserId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IRedeemOfflinePackageRegistrationResponse PutOfflinePackageRedemptionRequest(int protocolId, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        IDeleteHistoryResponse DeleteHistoryRequest(int protocolId, Guid sessionRef, Guid versionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Takes a brandKey string and a last-updated time.
        /// </summary>
        IGetLibraryConfigResponse GetLibraryConfigRequest(int protocolId, Guid sessionRef, string brandKey,
            DateTime lastUpdated, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IGetUserPermissionsResponse GetUserPermissionsRequest(int protocolId, Guid sessionRef, out StatCode wireStat,
            out UserSessionStatusValues sessionInfo);

        IGetGlobalNotesForVersionResponse GetGlobalNotesForVersionRequest(int protocolId, Guid sessionRef,
            Guid versionRef, DateTime lastSync, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Like GetChatModelsRequest, it sends no session Guid.
        /// </summary>
        IGetChatTitlesResponse GetChatTitlesRequest(int protocolId, out StatCode wireStat,
            out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Sends one note, with its ranges as a separate sequence.
        /// </summary>
        IPutGlobalNoteResponse PutGlobalNoteRequest(int protocolId, Guid sessionRef, Guid versionRef, IGlobalNote note,
            IEnumerable<IGlobalNoteRange> ranges, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IGetChatModelsResponse GetChatModelsRequest(int protocolId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Returns the stream and status together as the task's tuple result instead of through out
        /// parameters, which an async implementation could not assign. The HttpClient is supplied
        /// by the caller and is not held by the channel.
        /// </summary>
        Task<(Stream ChatStream, StatusCode status)> PostChatRequest(int protocolId, Guid sessionRef, IChatRequest chatRequest, HttpClient professorClient);

        IPostProcessBookR PostProcessBookRequest(int protocolId, Guid sessionRef, Guid versionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Uploads a book as a byte array together with a display name and a file name.
        /// </summary>
        IUploadUserBookResponse UploadUserBook(int protocolId, Guid sessionRef, string dataBookName, byte[] dataBookBytes, string fileName,
                                                         out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Takes a StatusCode as input, which is a different type from the StatCode it returns
        /// through wireStat; DeleteUserTitle does the same.
        /// </summary>
        IGetProcessingUserTitlesResponse GetProcessingUserUploadedTitles(int protocolId, Guid sessionRef, StatusCode status, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IDeleteUserTitleResponse DeleteUserTitle(int protocolId, Guid sessionRef, StatusCode status, Guid userUploadedTitleRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IGetChatTitleStateResponse GetChatTitleProcessingState(int protocolId, Guid sessionRef, Guid versionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Announcements are fetched by sync date and publisher. The related calls below address
        /// one announcement by Guid, except the comment upload, which uses a long id.
        /// </summary>
        IGetAnnouncementsResponse GetAnnouncementsRequest(int protocolId, DateTime lastSyncDate, Guid sessionRef, Guid publisherRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        IGetAnnouncementScoresResponse GetAnnouncementScores(int protocolId, Guid sessionRef, Guid publisherRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        IGetAnnouncementAttachmentsResponse GetAnnouncementAttachments(int protocolId, Guid sessionRef, Guid announcementRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IPutAnnouncementReadReceiptUploadResponse PutAnnouncementReadReceiptUploadRequest(int protocolId,
            Guid sessionRef, Guid announcementRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        IPutAnnouncementCommentUploadResponse PutAnnouncementCommentUploadRequest(int protocolId, Guid sessionRef,
            string comment, long announcementId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        /// <summary>
        /// rating is a short here, while SubmitProductReviewRequest takes an int.
        /// </summary>
        IPutAnnouncementRatingResponse PutAnnouncementRatingRequest(int protocolId, Guid sessionRef, short rating,
            Guid announcementRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// publisherRef is a nullable long here, unlike the Guid publisherRef elsewhere;
        /// ObdevexAction, batchSize, index, sorting and filter are all passed together.
        /// </summary>
        IGetStoreListingProductsResponse GetStoreListingProductsRequest(int protocolId, Guid sessionRef, long? publisherRef, ObdevexAction action, int batchSize, int index, StorefrontSorting sorting, string filter, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        /// <summary>
        /// Takes storeListingRef before protocolId, making it the only method here whose protocol
        /// id is not its first argument.
        /// </summary>
        IGetStoreListingResponse GetStoreListingRequest(Guid storeListingRef, int protocolId, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        /// <summary>
        /// storeTermSaleRef and affiliateCodeId are nullable, so the signature allows requesting a
        /// purchase without them.
        /// </summary>
        IPurchaseProductResponse PurchaseProductRequest(int protocolId, Guid sessionRef, Guid storeListingRef, Guid storeTermRef, Guid? storeTermSaleRef, long? affiliateCodeId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        ISubmitProductReviewResponse SubmitProductReviewRequest(int protocolId, Guid sessionRef, Guid storeListingRef,
            string reviewText, int rating, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        ISearchStoreListingsResponse SearchStoreListingsRequest(int protocolId, Guid sessionRef, string query, out StatCode wireStat,
            out UserSessionStatusValues sessionInfo);

        IGetActiveLicencesResponse GetActiveLicencesRequest(int protocolId, Guid sessionRef, out StatCode wireStat,
            out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Licences are addressed by a long id here, unlike the Guid licenceReference passed at
        /// login.
        /// </summary>
        IHideLicenceResponse HideLicenceRequest(int protocolId, Guid sessionRef, long licenceId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        IDeleteLicenceResponse DeleteLicenceRequest(int protocolId, Guid sessionRef, long licenceId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IGetSpotlightProductsResponse GetSpotlightProductsRequest(int protocolId, Guid sessionRef, long? publisherId,
            out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// publisherId is an int here, while ValidateAffiliateCodeRequest takes a long and the
        /// store listing calls take a nullable long.
        /// </summary>
        IGetPublisherInfoResponse GetPublisherInfo(int protocolId, Guid session, int publisherId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IGetUserStoreBalanceResponse GetUserStoreBalance(int protocolId, Guid session, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// dataQuantity is an int count paired with the chosen TransactionType.
        /// </summary>
        IPurchaseUnitProductResponse PurchaseUnitProduct(int channelProtocolId, Guid session, TransactionType dataTransactionType, int dataQuantity, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Lists credit packs for a single Marketplace.
        /// </summary>
        IGetCreditPacksResponse GetCreditPacks(int protocolId, Guid session, Marketplace targetMarketplace, out StatCode wireStat,
                                               out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Overloaded with the next method. This one takes three strings (payment method, payment
        /// intent id, credit pack id) before the Marketplace and the other takes two (credit pack
        /// id, transaction id), so the number of string arguments decides which overload is called.
        /// </summary>
        IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntentRequest(int protocolId, Guid sessionRef,
            string paymentMethod, string paymentIntentId, string creditPackId, Marketplace market, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntentRequest(int protocolId, Guid sessionRef,
            string creditPackId, string transactionId, Marketplace market, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// billingInfo is a free-form string map, so the signature checks none of its keys.
        /// </summary>
        ICalculateTaxesResponse CalculateTaxesRequest(int protocolId, Guid sessionRef, Dictionary<string, string> billingInfo, string productId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        IValidateAffiliateCodeResponse ValidateAffiliateCodeRequest(int protocolId, Guid sessionRef, string affiliateCode, long publisherId, out StatCode wireStat, out UserSessionStatusValues sessionInfo);

        /// <summary>
        /// Like ForgotPasswordReset, it takes no session Guid; the consent choices are plain bools.
        /// </summary>
        ICreateUserAccountResponse CreateUserAccountRequest(int channelProtocolId, string email, string password, bool promoConsent,
            bool privacyConsent, out StatCode wireStat, out UserSessionStatusValues sessionInfo);
        IForgotPasswordResponse ForgotPasswordReset(int channelProtocolId, string email, out StatCode statCode, out UserSessionStatusValues userSessionStatusValues);
    }
}
