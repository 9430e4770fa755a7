/*
 * Turns each typed call on the channel into one HTTP round trip. Public wrappers build a request
 * DTO from their arguments. Most of them pass it to a private overload, which fixes the
 * WireCommunicationType and the concrete reply class and then calls Exchange. Exchange serializes
 * the DTO with protobuf-net and wraps it in a WireRequest that carries the same ProtocolId. It
 * uploads that to ServerConnectionString and lets ResolveComChunking handle the reply. It then
 * copies StatID and SessionStatus to the out parameters and decodes ReturnPackage as the reply
 * class. Each exchange uses its own WebClient, created per call unless one is passed in and
 * disposed when the call ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Common.Communication;
using Communication.DTO;
using Newtonsoft.Json;
using RALROZA.Common;

namespace RALROZA.Communication
{
    /// <summary>
    /// The wire-exchange half of the channel: each public call builds its request DTO and hands it
    /// to one of the overloads below, which all go through Exchange.
    /// </summary>
    public partial class ProtoCommunicationChannel
    {
        /// <summary>
        /// Serializes the request into a WireRequest of the given type, posts it to
        /// ServerConnectionString and reads the reply's ReturnPackage as TResponse. wireStat and
        /// sessionInfo come from the reply envelope.
        /// </summary>
        private TResponse Exchange<TResponse>(WireCommunicationType requestType, object request, int protocolId, out StatCode wireStat, out UserSessionStatusValues sessionInfo, WebClient webClient = null)
        {
            using (MemoryStream tempMS = new MemoryStream())
            {
                // request is typed as object, so the non-generic serializer picks the contract
                // from its runtime type. The DTO must therefore be a protobuf-net contract type.
                ProtoBuf.Serializer.NonGeneric.Serialize(tempMS, request);
                // A supplied webClient is disposed by this block as well, so callers hand it over
                // and should treat it as disposed afterwards. RequestBuildShellTimeout creates a
                // new TimeoutWebClient for each call and leaves its disposal here.
                using (WebClient client = webClient ?? new WebClient())
                {
                    // The envelope carries the ProtocolId separately from the serialized request,
                    // which holds it too; every overload passes request.ProtocolId so the two
                    // agree. ToArray copies only the bytes written, not the stream's spare
                    // capacity.
                    WireResponse response = ProtoWebClient.UploadProto<WireResponse>(
                        client, this.ServerConnectionString,
                        new WireRequest()
                        {
                            RequestType = requestType,
                            ProtocolId = protocolId,
                            RequestPackage = tempMS.ToArray()
                        });
                    // Runs on the reply before any field is read. StatID, SessionStatus and
                    // ReturnPackage below are therefore taken from the response as it stands after
                    // ResolveComChunking.
                    ResolveComChunking(response);
                    // The out values are set only once a reply has arrived. If the upload throws,
                    // the exception propagates and the method returns nothing.
                    wireStat = response.StatID;
                    sessionInfo = response.SessionStatus;
                    // A null ReturnPackage makes the MemoryStream constructor throw
                    // ArgumentNullException.
                    using (MemoryStream stream = new MemoryStream(response.ReturnPackage))
                    {
                        // TResponse alone decides how ReturnPackage is decoded, and nothing checks
                        // that the bytes were written as that type. protobuf-net skips tags it
                        // does not know, so a mismatched reply class can yield a partly filled
                        // object instead of an error.
                        return ProtoBuf.Serializer.Deserialize<TResponse>(stream);
                    }
                }
            }
        }

        /// <summary>
        /// The only overload that supplies its own client: a TimeoutWebClient built from
        /// timeoutMilliseconds, which Exchange uses in place of a default WebClient and disposes at
        /// the end. It shares BUILDSHELL_REQUEST and RequBuildShellR with RequestBuildShell and
        /// differs only in that client.
        /// </summary>
        private IRequestBuildShellResponse RequestBuildShellTimeout(RequBuildShell request, int timeoutMilliseconds, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequBuildShellR>(WireCommunicationType.BUILDSHELL_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo, new TimeoutWebClient(timeoutMilliseconds));

        /// <summary>
        /// Each private overload from here on pairs one WireCommunicationType with the concrete
        /// reply DTO to decode and passes request.ProtocolId to the envelope. The interface return
        /// type hides which concrete class was used, so these lines are the only record of that
        /// pairing.
        /// </summary>
        private IRequestBuildShellResponse RequestBuildShell(RequBuildShell request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequBuildShellR>(WireCommunicationType.BUILDSHELL_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutTitleResponse PutTitleRequest(PutTitle request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutTitleR>(WireCommunicationType.PUTTITLE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestFileResponse FileRequest(RequFile request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequFileR>(WireCommunicationType.FILE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestDevIdResponse DeviceIdRequest(RequDevId request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequDevIdR>(WireCommunicationType.DEVICEID_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestBookResponse BookRequest(RequBk request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequBkR>(WireCommunicationType.BOOK_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestChunkResponse ChunkRequest(RequCh request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequChR>(WireCommunicationType.CHUNK_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestTestResponse TestRequest(RequTest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequTestR>(WireCommunicationType.TEST_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutChunkResponse PutChunkRequest(PutCh request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutChR>(WireCommunicationType.PUTCH_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private ILoginResponse LoginRequest(LoginReq request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<LoginResponse>(WireCommunicationType.LOGIN_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// ProvLoginRequest and ImpersonateAccountRequest both decode ProvLoginResponse and both
        /// return IProviderLoginResponse, differing only in request DTO and wire type. Any change
        /// to ProvLoginResponse therefore affects both calls.
        /// </summary>
        private IProviderLoginResponse ProvLoginRequest(ProvLoginReq request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<ProvLoginResponse>(WireCommunicationType.PROV_LOGIN_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IProviderLoginResponse ImpersonateAccountRequest(ImpersonateAccountReq request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<ProvLoginResponse>(WireCommunicationType.ACCOUNT_IMPERSONATE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// global:: makes Communication resolve to the top-level namespace instead of the enclosing
        /// RALROZA.Communication, where Communication.DTO would otherwise be looked up.
        /// </summary>
        private ISsoLoginResponse SsoLoginRequest(global::Communication.DTO.SsoLoginRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<SsoLoginResponse>(WireCommunicationType.SSOLOGIN_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutHashResponse PutHashRequest(PutHash request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutHashR>(WireCommunicationType.PUTHASH_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutLogResponse PutLogRequest(PutLog request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutLogR>(WireCommunicationType.PUTLOG_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutActivityResponse PutActivityRequest(PutActivity request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutActivityR>(WireCommunicationType.PUTACTIVITY_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The method shares its name with its parameter type. In type positions, such as the
        /// parameter and new PutOperation(...) in the public wrapper, the name means the DTO class;
        /// in a call it means this method group.
        /// </summary>
        private IPutOperationResponse PutOperation(PutOperation request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutOperationR>(WireCommunicationType.PUTOPERATION_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestPanTitleResponse PanTitleRequest(RequPanTitle request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequPanTitleR>(WireCommunicationType.PANTITLE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutPanTitleResponse PutPanTitleRequest(PutPanTitle request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutPanTitleR>(WireCommunicationType.PUTPANTITLE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutTableShellsResponse PutTableShellsRequest(PutTableShells request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutTableShellsR>(WireCommunicationType.PUT_TABLE_SHELL_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutVersionResponse PutVersionRequest(PutVersion request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutVersionR>(WireCommunicationType.PUTVERSION_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// UpdateRequest is sent as UPDATE_DIFF_REQUEST, a name that does not follow the method's.
        /// Its reply, RequUpdateR, returns the instruction sets as a list of byte arrays.
        /// </summary>
        private IRequestUpdateResponse UpdateRequest(RequUpdate request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequUpdateR>(WireCommunicationType.UPDATE_DIFF_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// Sends instructions under PUT_UPDATE_DIFF_REQUEST and decodes PutUpdateR. The public
        /// wrapper passes a single byte array here.
        /// </summary>
        private IPutUpdateResponse PutUpdateRequest(PutUpdate request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutUpdateR>(WireCommunicationType.PUT_UPDATE_DIFF_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The plain UC download has no private overload, since RequestUCDownload calls Exchange
        /// itself. Only the migratable download and the upload go through this layer.
        /// </summary>
        private IRequestMigratableUCDownloadResponse RequestMigratableUCDownload(RequMigratableUc request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequMigratableUcR>(WireCommunicationType.MIGRATABLE_UC_DOWNLOAD_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutUCUploadResponse PutUCUpload(PutUc request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutUcR>(WireCommunicationType.UC_UPLOAD_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestRowsResponse RequestRows(RequRows request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequRowsR>(WireCommunicationType.ROWS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestAccessResponse RequestAccess(RequAccess request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequAccessR>(WireCommunicationType.ACCESS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestProductsResponse ProductsRequest(RequProducts request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequProductsR>(WireCommunicationType.PRODUCTS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestSubscribedResponse SubscribedRequest(RequSubscribed request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequSubscribedR>(WireCommunicationType.SUBSCRIBED_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestSplashResponse SplashRequest(RequSplash request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequSplashR>(WireCommunicationType.SPLASH_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// Purchase, intent, credit intent, confirm and cancel each use their own wire type and
        /// reply class, so no two of these five decode the same DTO.
        /// </summary>
        private IPutPurchaseResponse PutPurchaseRequest(PutPurchase request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutPurchaseR>(WireCommunicationType.PUTPURCHASE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutPurchaseIntentResponse PutPurchaseIntentRequest(PutPurchaseIntent request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutPurchaseIntentR>(WireCommunicationType.PUTPURCHASEINTENT_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutCreditPurchaseIntentResponse PutCreditPurchaseIntentRequest(PutCreditPurchaseIntent request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutCreditPurchaseIntentR>(WireCommunicationType.PUT_CREDIT_PURCHASE_INTENT_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutPurchaseConfirmResponse PutPurchaseConfirmRequest(PutPurchaseConfirm request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutPurchaseConfirmR>(WireCommunicationType.PUTPURCHASECONFIRM_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutCancelIntentResponse PutCancelIntentRequest(PutCancelIntent request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutCancelIntentR>(WireCommunicationType.CANCELPURCHASEINTENT_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestPreUserResponse RequestPreUser(RequPreUser request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequPreUserR>(WireCommunicationType.PREUSER_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutAppReceiptResponse PutAppReceiptRequest(PutAppReceipt request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutAppReceiptR>(WireCommunicationType.PUTAPPRECEIPT_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// Despite the Put name, this sends RequAccessCheck as ACCESSCHECK_REQUEST. That wire type
        /// differs from ACCESS_REQUEST used by RequestAccess, and the two decode separate reply
        /// classes.
        /// </summary>
        private IRequestAccessCheckResponse PutCheckAccessRequest(RequAccessCheck request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequAccessCheckR>(WireCommunicationType.ACCESSCHECK_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRequestTransactionDetailsResponse TransactionDetailsRequest(RequTransactionDetails request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequTransactionDetailsR>(WireCommunicationType.TRANSACTIONDETAILS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// Decodes RequTransactionRefR, so the TransactionRef Guid comes back together with Status
        /// and the echoed ProtocolId.
        /// </summary>
        private IRequestTransactionRefResponse TransactionReferenceRequest(RequTransactionRef request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RequTransactionRefR>(WireCommunicationType.TRANSACTIONREF_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The user-form calls use short USERFORMS_* wire types instead of *_REQUEST names. Uploads
        /// and downloads, of forms and of attachments, each have their own request and reply DTO.
        /// </summary>
        private IPutUserFormsUploadResponse PutUserFormSubmissionsRequest(PutUserFormsUpload request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutUserFormsUploadResponse>(WireCommunicationType.USERFORMS_UP, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutUserFormsDownloadResponse PutUserFormSubmissionsDownloadRequest(PutUserFormsDownload request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutUserFormsDownloadResponse>(WireCommunicationType.USERFORMS_DOWN, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutUserFormAttachmentDownloadResponse PutUserFormAttachmentDownloadRequest(PutUserFormAttachmentDownload request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutUserFormAttachmentDownloadResponse>(WireCommunicationType.USERFORMS_ATTACHMENTS_DOWN, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutUserFormAttachmentUploadResponse PutUserFormAttachmentUploadRequest(PutUserFormAttachmentUpload request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutUserFormAttachmentUploadResponse>(WireCommunicationType.USERFORMS_ATTACHMENTS_UP, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutUserReadReceiptUploadResponse PutUserReadReceiptUploadRequest(PutUserReadReceiptUpload request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutUserReadReceiptUploadResponse>(WireCommunicationType.USERFORMS_READRECEIPT_UP, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// Registering and redeeming an offline package are separate wire types, each with its own
        /// reply class.
        /// </summary>
        private IRegisterOfflinePackageResponse PutOfflinePackageRegistrationRequest(RegisterOfflinePackageReq request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RegisterOfflinePackageResponse>(WireCommunicationType.REGISTER_OFFLINE_PACKAGE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IRedeemOfflinePackageRegistrationResponse PutOfflinePackageRedemptionRequest(RedeemOfflinePackage request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<RedeemOfflinePackageResponse>(WireCommunicationType.REDEEM_OFFLINE_PACKAGE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IDeleteHistoryResponse DeleteHistoryRequest(DeleteHistory request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<DeleteHistoryResponse>(WireCommunicationType.DELETE_HISTORY_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetLibraryConfigResponse GetLibraryConfigRequest(GetLibraryConfig request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetLibraryConfigResponse>(WireCommunicationType.GET_LIBRARY_CONFIG_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetUserPermissionsResponse GetUserPermissionsRequest(GetUserPermissionRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetUserPermissionResponse>(WireCommunicationType.GET_USER_PERMISSIONS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetGlobalNotesForVersionResponse GetGlobalNotesForVersionRequest(GetGlobalNotesForVersion request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetGlobalNotesForVersionResponse>(WireCommunicationType.GET_GLOBAL_NOTES_FOR_VERSION_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutGlobalNoteResponse PutGlobalNoteRequest(PutGlobalNote request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutGlobalNoteResponse>(WireCommunicationType.PUT_GLOBAL_NOTE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// UploadUserBook goes out as PUT_USER_TITLE_REQUEST, so search by that value, not by the
        /// method name, when matching this call to its wire type.
        /// </summary>
        private IUploadUserBookResponse UploadUserBook(UploadUserBook request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<UploadUserBookResponse>(WireCommunicationType.PUT_USER_TITLE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetProcessingUserTitlesResponse GetProcessingUserUploadedTitles(GetProcessingUserTitles request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetProcessingUserTitlesResponse>(WireCommunicationType.GET_PROCESSING_USER_TITLES_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IDeleteUserTitleResponse DeleteUserTitle(DeleteUserTitle request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<DeleteUserTitleResponse>(WireCommunicationType.DELETE_USER_TITLE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// GetChatTitleProcessingState maps to GET_CHAT_TITLE_STATE_REQUEST and decodes
        /// GetChatTitleStateResponse.
        /// </summary>
        private IGetChatTitleStateResponse GetChatTitleProcessingState(GetChatTitleStateRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetChatTitleStateResponse>(WireCommunicationType.GET_CHAT_TITLE_STATE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetChatTitlesResponse GetChatTitlesRequest(GetChatTitlesRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetChatTitlesResponse>(WireCommunicationType.GET_CHAT_TITLES_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetChatModelsResponse GetChatModelsRequest(GetChatModelsRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetChatModelsResponse>(WireCommunicationType.GET_CHAT_MODELS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// Here the interface and the reply class both end in R, as IPostProcessBookR and
        /// PostProcessBookR, unlike the Response suffix used by its neighbours.
        /// </summary>
        private IPostProcessBookR PostProcessBookRequest(PostProcessBook request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PostProcessBookR>(WireCommunicationType.POST_PROCESS_BOOK_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// GetAnnouncementsRequest is sent as GET_ANNOUNCEMENT_DATA_REQUEST.
        /// </summary>
        private IGetAnnouncementsResponse GetAnnouncementsRequest(GetAnnouncements request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetAnnouncementsResponse>(WireCommunicationType.GET_ANNOUNCEMENT_DATA_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetAnnouncementScoresResponse GetAnnouncementScores(GetAnnouncementScores request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetAnnouncementScoresResponse>(WireCommunicationType.GET_ANNOUNCEMENT_SCORES_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetAnnouncementAttachmentsResponse GetAnnouncementAttachments(GetAnnouncementAttachments request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetAnnouncementAttachmentsResponse>(WireCommunicationType.GET_ANNOUNCEMENT_ATTACHMENTS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The announcement upload wire types differ in form: ANNOUNCEMENTS_READRECEIPT_UP is
        /// plural, while ANNOUNCEMENT_COMMENT_UP and ANNOUNCEMENT_RATING_UP are singular.
        /// </summary>
        private IPutAnnouncementReadReceiptUploadResponse PutAnnouncementReadReceiptUploadRequest(PutAnnouncementReadReceiptUpload request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutAnnouncementReadReceiptUploadResponse>(WireCommunicationType.ANNOUNCEMENTS_READRECEIPT_UP, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutAnnouncementCommentUploadResponse PutAnnouncementCommentUploadRequest(PutAnnouncementCommentUpload request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutAnnouncementCommentUploadResponse>(WireCommunicationType.ANNOUNCEMENT_COMMENT_UP, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPutAnnouncementRatingResponse PutAnnouncementRatingRequest(PutAnnouncementRating request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PutAnnouncementRatingResponse>(WireCommunicationType.ANNOUNCEMENT_RATING_UP, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The store-listing calls, product listing, listing, purchase, review and search, each
        /// decode a reply class of the matching name.
        /// </summary>
        private IGetStoreListingProductsResponse GetStoreListingProductsRequest(GetStoreListingProducts request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetStoreListingProductsResponse>(WireCommunicationType.GET_STORE_LISTING_PRODUCTS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetStoreListingResponse GetStoreListingRequest(GetStoreListing request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetStoreListingResponse>(WireCommunicationType.GET_STORE_LISTING_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IPurchaseProductResponse PurchaseProductRequest(PurchaseProduct request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PurchaseProductResponse>(WireCommunicationType.PURCHASE_PRODUCT_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private ISubmitProductReviewResponse SubmitProductReviewRequest(SubmitProductReview request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<SubmitProductReviewResponse>(WireCommunicationType.SUBMIT_PRODUCT_REVIEW_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private ISearchStoreListingsResponse SearchStoreListingsRequest(SearchStoreListings request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<SearchStoreListingsResponse>(WireCommunicationType.SEARCH_STORE_LISTINGS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The licence calls for listing, hiding and deleting each use a separate wire type and
        /// reply class.
        /// </summary>
        private IGetActiveLicencesResponse GetActiveLicencesRequest(GetActiveLicences request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetActiveLicencesResponse>(WireCommunicationType.GET_ACTIVE_LICENCES_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IHideLicenceResponse HideLicenceRequest(HideLicence request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<HideLicenceResponse>(WireCommunicationType.HIDE_LICENCE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IDeleteLicenceResponse DeleteLicenceRequest(DeleteLicence request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<DeleteLicenceResponse>(WireCommunicationType.DELETE_LICENCE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetSpotlightProductsResponse GetSpotlightProductsRequest(GetSpotlightProducts request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetSpotlightProductsResponse>(WireCommunicationType.GET_SPOTLIGHT_PRODUCTS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The reply class really is GetPublisherInfoResponseResponse, with the doubled suffix,
        /// returned through IGetPublisherInfoResponse.
        /// </summary>
        private IGetPublisherInfoResponse GetPublisherInfo(GetPublisherInfoRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetPublisherInfoResponseResponse>(WireCommunicationType.GET_PUBLISHER_INFO_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetUserStoreBalanceResponse GetUserStoreBalance(GetUserStoreBalanceRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetUserStoreBalanceResponse>(WireCommunicationType.GET_USER_STORE_BALANCE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// The request is usually built with PurchaseUnitProductRequest's four-argument
        /// constructor. The reply is decoded as PurchaseUnitProductResponse, whose own constructor
        /// sets Status, ProtocolId and SessionRef.
        /// </summary>
        private IPurchaseUnitProductResponse PurchaseUnitProduct(PurchaseUnitProductRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<PurchaseUnitProductResponse>(WireCommunicationType.PURCHASE_UNIT_PRODUCT_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IGetCreditPacksResponse GetCreditPacks(GetCreditPacks request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<GetCreditPacksResponse>(WireCommunicationType.GET_CREDIT_PACKS_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// Executing a credit purchase intent has its own wire type, separate from
        /// PUT_CREDIT_PURCHASE_INTENT_REQUEST used by PutCreditPurchaseIntentRequest.
        /// </summary>
        private IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntentRequest(ExecuteCreditPurchaseIntent request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<ExecuteCreditPurchaseIntentResponse>(WireCommunicationType.EXECUTE_CREDIT_PURCHASE_INTENT_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private ICalculateTaxesResponse CalculateTaxesRequest(CalculateTaxes request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<CalculateTaxesResponse>(WireCommunicationType.CALCULATE_TAXES_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        private IValidateAffiliateCodeResponse ValidateAffiliateCodeRequest(ValidateAffiliateCode request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<ValidateAffiliateCodeResponse>(WireCommunicationType.VALIDATE_AFFILIATE_CODE_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// CREATE_NATIVE_USER_ACCOUNT lacks the _REQUEST suffix. As elsewhere, the method and its
        /// parameter type share a name and are told apart by position.
        /// </summary>
        private ICreateUserAccountResponse CreateUserAccountRequest(CreateUserAccountRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<CreateUserAccountResponse>(WireCommunicationType.CREATE_NATIVE_USER_ACCOUNT, request, request.ProtocolId, out wireStat, out sessionInfo);
        /// <summary>
        /// ForgotPasswordReset maps to FORGOT_PASSWORD_REQUEST, so the method and wire names
        /// differ.
        /// </summary>
        private IForgotPasswordResponse ForgotPasswordReset(ForgotPasswordRequest request, out StatCode wireStat, out UserSessionStatusValues sessionInfo) => Exchange<ForgotPasswordResponse>(WireCommunicationType.FORGOT_PASSWORD_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo);

        /// <summary>
        /// jsonArgs is turned into a JSON string with Json.NET before the DTO is built. For
        /// example, new { Page = 3 } becomes {"Page":3}, and a null jsonArgs becomes the text null,
        /// so this path never hands the DTO a null string.
        /// </summary>
        public IPutOperationResponse PutOperation(int protocolId, Guid sessionRef, Operation completedOp, object jsonArgs, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PutOperation(new PutOperation(protocolId, sessionRef, completedOp, JsonConvert.SerializeObject(jsonArgs)), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// tableIds is passed through untouched. titleRef precedes sessionRef, and both are Guids,
        /// so nothing catches them being swapped.
        /// </summary>
        public IRequestPanTitleResponse PanTitleRequest(int protocolId, Guid titleRef, Guid sessionRef, TableRef tableIds, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PanTitleRequest(new RequPanTitle(protocolId, titleRef, sessionRef, tableIds), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// data travels inside RequestPackage. While Exchange runs, its bytes exist at least three
        /// times: the array, tempMS and the ToArray copy.
        /// </summary>
        public IPutPanTitleResponse PutPanTitleRequest(int protocolId, Guid titleRef, Guid sessionRef, TableRef tableIds, byte[] data, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PutPanTitleRequest(new PutPanTitle(protocolId, titleRef, sessionRef, tableIds, data), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// versionRef comes before sessionRef and is forwarded in that order to PutTableShells.
        /// </summary>
        public IPutTableShellsResponse PutTableShellsRequest(int protocolId, Guid versionRef, Guid sessionRef, byte[] data, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PutTableShellsRequest(new PutTableShells(protocolId, versionRef, sessionRef, data), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// versionStatus is a short and metaData a raw byte array, both forwarded unchanged.
        /// sessionRef comes before versionRef and titleRef in this call.
        /// </summary>
        public IPutVersionResponse PutVersionRequest(int protocolId, Guid sessionRef, Guid versionRef, Guid titleRef, string name, short versionStatus, byte[] metaData, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PutVersionRequest(new PutVersion(protocolId, sessionRef, versionRef, titleRef, name, versionStatus, metaData), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Forwards to RequUpdate, whose constructor order matches these parameters. The reply's
        /// InstructionSets is the byte-array list decoded from tag 6 of RequUpdateR.
        /// </summary>
        public IRequestUpdateResponse UpdateRequest(int protocolId, Guid sessionRef, Guid startingVersionRef, Guid resultingVersionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return UpdateRequest(new RequUpdate(protocolId, sessionRef, startingVersionRef, resultingVersionRef), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// instructions is a single byte array here, while the reply to UpdateRequest returns a
        /// list of them.
        /// </summary>
        public IPutUpdateResponse PutUpdateRequest(int protocolId, Guid sessionRef, Guid startingVersionRef, Guid resultingVersionRef, byte[] instructions, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PutUpdateRequest(new PutUpdate(protocolId, sessionRef, startingVersionRef, resultingVersionRef, instructions), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Unlike the other public wrappers, this one builds RequUc and calls Exchange itself. It
        /// then passes the decoded RequUcR through SortOutDownload before returning. versionRef is
        /// given before sessionRef, matching RequUc's constructor rather than its tag order.
        /// </summary>
        public IRequestUCDownloadResponse RequestUCDownload(int protocolId, Guid versionRef, Guid sessionRef, DateTime lastSyncTime, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            RequUc request = new RequUc(protocolId, versionRef, sessionRef, lastSyncTime);
            return SortOutDownload(Exchange<RequUcR>(WireCommunicationType.UC_DOWNLOAD_REQUEST, request, request.ProtocolId, out wireStat, out sessionInfo));
        }

        /// <summary>
        /// Takes no lastSyncTime, unlike RequestUCDownload, and its reply is returned exactly as
        /// decoded, without SortOutDownload.
        /// </summary>
        public IRequestMigratableUCDownloadResponse RequestMigratableUCDownload(int protocolId, Guid versionRef, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return RequestMigratableUCDownload(new RequMigratableUc(protocolId, versionRef, sessionRef), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// The three row sequences and serverTimeStamp are handed to PutUc's constructor unchanged,
        /// so any filtering of the rows happens in that DTO, not here.
        /// </summary>
        public IPutUCUploadResponse PutUCUpload(int protocolId, Guid versionRef, Guid sessionRef, DateTime serverTimeStamp, IEnumerable<IUCTableRows> newRows, IEnumerable<IUCTableRows> modifiedRows, IEnumerable<IUCTableRows> deletedRows, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PutUCUpload(new PutUc(protocolId, versionRef, sessionRef, serverTimeStamp, newRows, modifiedRows, deletedRows), out wireStat, out sessionInfo);
        }
    }
}
