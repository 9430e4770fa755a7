// Stands in for the remote server that the program reaches through IAppBrandingConfiguration.SiteUrl; the real
// one cannot be had. It listens on 127.0.0.1 only, reads each POST body as the program's own WireRequest, dispatches
// on RequestType and answers with a WireResponse built from the program's own DTO classes. State lives in memory,
// seeded from seed.json. Purchases answer unpaid unless a test sets PurchasesPaid, and a book downloads only to a
// licence holder; the licence calls (access 1, check access 89, key/file 45) always refuse.
using System.Net;
using System.Reflection;
using System.Text;
using Common.Communication;
using Common.StoreFront;
using Communication.DTO;
using Models;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;
using RALROZA.Model.Professor;

namespace Server;

public sealed class StubServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<WireCommunicationType, (Type Request, Func<object, object> Handle, bool Open)> routes = new();
    private readonly object gate = new object();
    private readonly ServerSeed seed;
    private readonly List<ServerSeed.Account> accounts = new();
    private readonly Dictionary<Guid, ServerSeed.Account> sessions = new();
    private readonly List<StoreListingReview> reviews = new();
    private readonly List<LicenceTitles> licences = new();
    private readonly List<AnnouncementComment> comments = new();
    private readonly Dictionary<(Guid, long), short> ratings = new();
    private readonly HashSet<(Guid, long)> readReceipts = new();
    private readonly List<GlobalNote> notes = new();
    private readonly List<GlobalNoteRange> ranges = new();
    private readonly Dictionary<long, Guid> noteVersions = new();
    private readonly List<(long UserId, UserUploadedTitle Title)> userTitles = new();
    private readonly Dictionary<Guid, global::Common.Utility.ProfessorProcessingState> chatStates = new();
    private readonly Dictionary<Guid, Guid> intents = new();
    private readonly List<string> received = new();
    private readonly Dictionary<(long UserId, Guid VersionRef), Dictionary<Guid, (TableRef Table, byte[] Data, DateTime Created, DateTime Modified, bool Deleted)>> userContent = new();
    private readonly List<(long UserId, UserFormSubmission Submission, List<Guid> Titles)> submissions = new();
    private readonly Dictionary<Guid, List<UserFormSubmissionAttachment>> attachments = new();

    public string Url { get; }

    /// <summary>Set only by a test's own call: purchases then succeed and grant a licence.</summary>
    public bool PurchasesPaid { get; set; }

    /// <summary>Every log, activity, operation and hash the program sent, in arrival order.</summary>
    public IReadOnlyList<string> Received { get { lock (gate) return received.ToList(); } }

    private StubServer(int port, string dataFile)
    {
        seed = ServerSeed.Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
        accounts.Add(seed.User);
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        Register();
    }

    /// <summary>Starts listening on 127.0.0.1:port; Stop or Dispose ends it.</summary>
    public static StubServer Start(int port, string dataFile = null)
    {
        StubServer server = new StubServer(port, dataFile);
        server.listener.Start();
        Task.Run(server.Loop);
        return server;
    }

    public void Stop()
    {
        if (listener.IsListening) listener.Stop();
        listener.Close();
    }

    public void Dispose() => Stop();

    private async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(context));
        }
    }

    private void Serve(HttpListenerContext context)
    {
        try
        {
            WireRequest wire = Serializer.Deserialize<WireRequest>(context.Request.InputStream);
            if (wire.RequestType == WireCommunicationType.DOWNLOAD_REQUEST) Download(context, Read<RequDownload>(wire));
            else if (wire.RequestType == WireCommunicationType.POST_CHAT_REQUEST) Chat(context, Read<PostChatRequest>(wire));
            else Reply(context, Dispatch(wire));
        }
        catch (Exception e)
        {
            context.Response.StatusCode = 500;
            byte[] text = Encoding.UTF8.GetBytes(e.Message);
            context.Response.OutputStream.Write(text, 0, text.Length);
        }
        finally
        {
            context.Response.Close();
        }
    }

    private static T Read<T>(WireRequest wire)
    {
        using MemoryStream ms = new MemoryStream(wire.RequestPackage ?? Array.Empty<byte>());
        return Serializer.Deserialize<T>(ms);
    }

    private static byte[] Bytes(object value)
    {
        using MemoryStream ms = new MemoryStream();
        if (value != null) Serializer.NonGeneric.Serialize(ms, value);
        return ms.ToArray();
    }

    private static void Reply(HttpListenerContext context, WireResponse response)
    {
        byte[] body = Bytes(response);
        context.Response.StatusCode = 200;
        context.Response.OutputStream.Write(body, 0, body.Length);
    }

    private WireResponse Dispatch(WireRequest wire)
    {
        if (!routes.TryGetValue(wire.RequestType, out var route))
            return new WireResponse { StatID = StatCode.NO_CONNECTION, ReturnPackage = Array.Empty<byte>(), SessionStatus = UserSessionStatusValues.Undefined };
        object request;
        using (MemoryStream ms = new MemoryStream(wire.RequestPackage ?? Array.Empty<byte>()))
            request = Serializer.NonGeneric.Deserialize(route.Request, ms);
        object response;
        lock (gate)
        {
            if (!route.Open && User(request) == null)
                return new WireResponse { StatID = StatCode.SESSION_ENDED, ReturnPackage = Bytes(Refused(route.Request, request, StatusCode.SESSION_ENDED)), SessionStatus = UserSessionStatusValues.Restricted };
            response = route.Handle(request);
        }
        StatusCode status = (StatusCode)(response.GetType().GetProperty("Status")?.GetValue(response) ?? StatusCode.SUCCESS);
        StatCode stat = status == StatusCode.INVALID_LICENSE ? StatCode.NO_PERMISSION : StatCode.SUCCESS;
        return new WireResponse { StatID = stat, ReturnPackage = Bytes(response), SessionStatus = UserSessionStatusValues.Not_Restricted };
    }

    private ServerSeed.Account User(object request)
    {
        object session = request.GetType().GetProperty("SessionRef")?.GetValue(request);
        return session is Guid g && sessions.TryGetValue(g, out ServerSeed.Account account) ? account : null;
    }

    private readonly Dictionary<Type, Type> responseOf = new();

    private object Refused(Type requestType, object request, StatusCode status)
    {
        object response = Activator.CreateInstance(responseOf[requestType], true);
        response.GetType().GetProperty("Status")?.SetValue(response, status);
        return Echo(response, request);
    }

    /// <summary>Fills ProtocolId and SessionRef from the request where the handler left them unset, and
    /// Status with SUCCESS where the handler set none.</summary>
    private static T Echo<T>(T response, object request)
    {
        foreach (string name in new[] { "ProtocolId", "SessionRef" })
        {
            PropertyInfo to = response.GetType().GetProperty(name);
            object value = request.GetType().GetProperty(name)?.GetValue(request);
            if (to != null && to.CanWrite && value != null && Equals(to.GetValue(response), Activator.CreateInstance(to.PropertyType))) to.SetValue(response, value);
        }
        PropertyInfo status = response.GetType().GetProperty("Status");
        if (status != null && status.CanWrite && (StatusCode)status.GetValue(response) == StatusCode.NOT_SET) status.SetValue(response, StatusCode.SUCCESS);
        return response;
    }

    private void On<TReq, TResp>(WireCommunicationType code, Func<TReq, ServerSeed.Account, TResp> handle, bool open = false)
    {
        responseOf[typeof(TReq)] = typeof(TResp);
        routes[code] = (typeof(TReq), r => Echo(handle((TReq)r, User(r)), r), open);
    }

    private void OnInternal(WireCommunicationType code, string requestName, string responseName, Func<object, object> handle)
    {
        Assembly program = typeof(WireRequest).Assembly;
        Type req = program.GetType(requestName), resp = program.GetType(responseName);
        responseOf[req] = resp;
        routes[code] = (req, r => handle(r), true);
    }

    private T Status<T>(T response, StatusCode status)
    {
        response.GetType().GetProperty("Status").SetValue(response, status);
        return response;
    }

    private void Register()
    {
        // Account and session
        On<LoginReq, LoginResponse>(WireCommunicationType.LOGIN_REQUEST, (r, _) =>
        {
            ServerSeed.Account a = Find(r.UserName, r.Password);
            return a == null ? Status(new LoginResponse(), StatusCode.INVALID_USERNAME_PASSWORD)
                : Status(new LoginResponse { SessionRef = Open(a), UserRef = a.UserRef }, StatusCode.SUCCESS);
        }, true);
        On<ProvLoginReq, ProvLoginResponse>(WireCommunicationType.PROV_LOGIN_REQUEST, (r, _) => ProvLogin(Find(r.UserName, r.Password)), true);
        On<ImpersonateAccountReq, ProvLoginResponse>(WireCommunicationType.ACCOUNT_IMPERSONATE_REQUEST, (r, u) =>
            u != null && u.Permissions.Any(p => p.ManageAccounts) ? ProvLogin(accounts.FirstOrDefault(a => a.UserId == r.UserId)) : Status(new ProvLoginResponse(), StatusCode.INVALID_USERNAME_PASSWORD));
        OnInternal(WireCommunicationType.SSOLOGIN_REQUEST, "Communication.DTO.SsoLoginRequest", "Communication.DTO.SsoLoginResponse", r =>
        {
            ISsoLoginRequestLogin login = (ISsoLoginRequestLogin)r;
            ISsoLoginResponse response = (ISsoLoginResponse)Activator.CreateInstance(responseOf[r.GetType()], true);
            ServerSeed.Account a = accounts.FirstOrDefault(x => x.SsoToken != null && x.SsoToken == login.AuthToken);
            response.ProtocolId = login.ProtocolId;
            response.Status = a == null ? StatusCode.INVALID_USERNAME_PASSWORD : StatusCode.SUCCESS;
            if (a != null) { response.SessionRef = Open(a); response.UserRef = a.UserRef; response.UserPermissions = a.Permissions; }
            return response;
        });
        On<RequDevId, RequDevIdR>(WireCommunicationType.DEVICEID_REQUEST, (r, _) => new RequDevIdR { DeviceId = Guid.NewGuid() }, true);
        On<RequPreUser, RequPreUserR>(WireCommunicationType.PREUSER_REQUEST, (r, _) =>
        {
            ServerSeed.Account a = NewAccount("pre-" + Guid.NewGuid().ToString("N")[..8], Guid.NewGuid().ToString("N"));
            return new RequPreUserR { PreUserRef = a.UserRef, UserName = a.UserName, Password = a.Password };
        }, true);
        On<PutHash, PutHashR>(WireCommunicationType.PUTHASH_REQUEST, (r, u) => { u.Hash = r.Hash; Note("hash " + u.UserName); return new PutHashR(); });
        On<RequTest, RequTestR>(WireCommunicationType.TEST_REQUEST, (r, _) => new RequTestR { Data = r.SessionRef.ToByteArray() }, true);
        On<CreateUserAccountRequest, CreateUserAccountResponse>(WireCommunicationType.CREATE_NATIVE_USER_ACCOUNT, (r, _) =>
        {
            if (string.IsNullOrEmpty(r.Email) || !r.Email.Contains('@')) return Status(new CreateUserAccountResponse(), StatusCode.INVALID_EMAIL);
            if (accounts.Any(a => string.Equals(a.UserName, r.Email, StringComparison.OrdinalIgnoreCase))) return Status(new CreateUserAccountResponse(), StatusCode.AccountAlreadyExists);
            NewAccount(r.Email, r.Password);
            return Status(new CreateUserAccountResponse(), StatusCode.SUCCESS);
        }, true);
        On<ForgotPasswordRequest, ForgotPasswordResponse>(WireCommunicationType.FORGOT_PASSWORD_REQUEST, (r, _) =>
        {
            bool known = accounts.Any(a => string.Equals(a.UserName, r.Email, StringComparison.OrdinalIgnoreCase));
            if (known) Note("reset " + r.Email);
            return Status(new ForgotPasswordResponse(), known ? StatusCode.SUCCESS : StatusCode.RECORD_NOT_FOUND);
        }, true);

        // Library and permissions
        On<GetLibraryConfig, GetLibraryConfigResponse>(WireCommunicationType.GET_LIBRARY_CONFIG_REQUEST, (r, _) =>
        {
            ServerSeed.Publisher p = seed.Publishers.FirstOrDefault(x => x.LibraryConfig?.BrandKey == r.BrandKey);
            return p == null ? Status(new GetLibraryConfigResponse(), StatusCode.UNDEFINED_BRANDING)
                : new GetLibraryConfigResponse(StatusCode.SUCCESS, p.LibraryConfig, new List<LibraryInternationalizationComm>(), p.About);
        }, true);
        On<GetUserPermissionRequest, GetUserPermissionResponse>(WireCommunicationType.GET_USER_PERMISSIONS_REQUEST, (r, u) => new GetUserPermissionResponse(StatusCode.SUCCESS, u.Permissions, 0, r.ProtocolId, r.SessionRef));
        On<RequProducts, RequProductsR>(WireCommunicationType.PRODUCTS_REQUEST, (r, _) => new RequProductsR
        {
            Products = seed.Products.Where(p => p.PublisherId == Publisher(r.PublisherRef)?.Id && p.AvailableForSale)
                .Select(p => new ProductInfo { ProductCode = p.ProductCode, MasterCode = p.MasterCode, ProductName = p.Name, ProductDescription = p.Description, StartDate = p.StartDate, EndDate = p.EndDate, UnitPrice = Term(p.TableId)?.Price ?? 0, ListPrice = Term(p.TableId)?.Price ?? 0, NumberOfDays = Term(p.TableId)?.TermLength ?? 0 }).ToList()
        });
        On<RequSubscribed, RequSubscribedR>(WireCommunicationType.SUBSCRIBED_REQUEST, (r, u) => new RequSubscribedR { Timestamp = DateTime.UtcNow, AvailablePublishers = Owned(u, r.PublisherRef) });
        On<RequestPublisherTitles, RequestPublisherTitlesResponse>(WireCommunicationType.PUBLISHERTITLES_REQUEST, (r, u) => new RequestPublisherTitlesResponse { Timestamp = DateTime.UtcNow, AvailablePublishers = Owned(u, r.PublisherRef) });
        On<RequestNextNPublisherTitles, RequestNextNPublisherTitlesResponse>(WireCommunicationType.NEXTN_PUBLISHERTITLES_REQUEST, (r, u) =>
        {
            SubscribedPublisherInfo all = Owned(u, r.PublisherRef).FirstOrDefault() ?? new SubscribedPublisherInfo();
            int start = r.Batch != null && r.Batch.Length == 4 ? BitConverter.ToInt32(r.Batch, 0) : 0;
            List<SubscribedInfo> titles = all._Titles;
            all.Titles = titles.Skip(start).Take(10).ToList();
            all.TotalTitles = titles.Count;
            return new RequestNextNPublisherTitlesResponse { Timestamp = DateTime.UtcNow, Publisher = all, TotalTitles = titles.Count };
        });
        On<RequSplash, RequSplashR>(WireCommunicationType.SPLASH_REQUEST, (r, _) =>
            Listing(r.TitleRef) == null ? Status(new RequSplashR(), StatusCode.RECORD_NOT_FOUND) : new RequSplashR { SplashpagePortrait = Product(Listing(r.TitleRef))?.Thumbnail });
        On<GetPublisherInfoRequest, GetPublisherInfoResponseResponse>(WireCommunicationType.GET_PUBLISHER_INFO_REQUEST, (r, _) =>
        {
            ServerSeed.Publisher p = seed.Publishers.FirstOrDefault(x => x.Id == r.PublisherId);
            return p == null ? Status(new GetPublisherInfoResponseResponse(), StatusCode.RECORD_NOT_FOUND) : new GetPublisherInfoResponseResponse(StatusCode.SUCCESS, r.ProtocolId, r.SessionRef, p.Name, p.Ref, p.LibraryConfig);
        });

        // Licences: the licence server's replacement always refuses.
        On<RequAccess, RequAccessR>(WireCommunicationType.ACCESS_REQUEST, (r, _) => Status(new RequAccessR { VersionRef = r.VersionRef }, StatusCode.INVALID_LICENSE));
        On<RequAccessCheck, RequAccessCheckR>(WireCommunicationType.ACCESSCHECK_REQUEST, (r, _) => new RequAccessCheckR(StatusCode.INVALID_LICENSE));
        On<RequFile, RequFileR>(WireCommunicationType.FILE_REQUEST, (r, _) => Status(new RequFileR { VersionRef = r.VersionRef }, StatusCode.INVALID_LICENSE));

        // Storefront
        On<GetStoreListingProducts, GetStoreListingProductsResponse>(WireCommunicationType.GET_STORE_LISTING_PRODUCTS_REQUEST, (r, _) =>
        {
            List<StoreListing> found = Search(r.Filter).Where(l => r.PublisherId == null || l.PublisherId == r.PublisherId).ToList();
            found = (r.Sorting.ToString().Contains("Desc", StringComparison.OrdinalIgnoreCase) ? found.OrderByDescending(l => l.Name) : found.OrderBy(l => l.Name)).ToList();
            int size = r.BatchSize > 0 ? r.BatchSize : found.Count;
            return new GetStoreListingProductsResponse { StoreProductInfos = found.Skip(r.Index * size).Take(size).Select(ProductInfoOf).ToList(), ProductCount = found.Count };
        });
        On<SearchStoreListings, SearchStoreListingsResponse>(WireCommunicationType.SEARCH_STORE_LISTINGS_REQUEST, (r, _) => new SearchStoreListingsResponse { StoreListings = Search(r.Query).ToList() });
        On<GetSpotlightProducts, GetSpotlightProductsResponse>(WireCommunicationType.GET_SPOTLIGHT_PRODUCTS_REQUEST, (r, _) =>
            new GetSpotlightProductsResponse { StoreListings = seed.Listings.Where(l => l.IsActive && l.IsSpotlight && (r.PublisherId == null || l.PublisherId == r.PublisherId)).Select(ProductInfoOf).ToList() });
        On<GetStoreListing, GetStoreListingResponse>(WireCommunicationType.GET_STORE_LISTING_REQUEST, (r, u) =>
        {
            StoreListing l = Listing(r.StoreListingRef);
            if (l == null) return Status(new GetStoreListingResponse(), StatusCode.RECORD_NOT_FOUND);
            StoreListingComm comm = new StoreListingComm
            {
                StoreListing = l,
                Terms = seed.Terms.Where(t => t.StoreListingId == l.TableId).ToList(),
                Reviews = reviews.Where(v => v.StoreListingId == l.TableId).ToList(),
                Sales = new List<StoreListingTermSale>(),
                Product = Product(l),
                AssociatedTitles = Titles(l).ToList(),
                AlreadyOwnedTitles = licences.Any(x => Owns(u, x, l)) ? Titles(l).ToList() : new List<SubscribedInfo>(),
                UserHasOwnedProduct = licences.Any(x => Owns(u, x, l)),
                PublisherName = seed.Publishers.FirstOrDefault(p => p.Id == l.PublisherId)?.Name
            };
            return new GetStoreListingResponse { StoreListing = comm };
        });
        On<SubmitProductReview, SubmitProductReviewResponse>(WireCommunicationType.SUBMIT_PRODUCT_REVIEW_REQUEST, (r, u) =>
        {
            StoreListing l = Listing(r.StoreListingRef);
            if (l == null) return Status(new SubmitProductReviewResponse(), StatusCode.RECORD_NOT_FOUND);
            reviews.Add(new StoreListingReview { TableId = reviews.Count + 1, TableGuid = Guid.NewGuid(), StoreListingId = l.TableId, UserId = u.UserId, UserName = u.UserName, ReviewDate = DateTime.UtcNow, ReviewText = r.ReviewText, Rating = r.Rating });
            return new SubmitProductReviewResponse();
        });
        On<PurchaseProduct, PurchaseProductResponse>(WireCommunicationType.PURCHASE_PRODUCT_REQUEST, (r, u) =>
        {
            StoreListing l = Listing(r.StoreListingRef);
            if (l == null || seed.Terms.All(t => t.TableGuid != r.StoreListingTermRef)) return Status(new PurchaseProductResponse(), StatusCode.RECORD_NOT_FOUND);
            if (!PurchasesPaid) return Status(new PurchaseProductResponse(), StatusCode.INSUFFICIENT_FUNDS);
            Grant(u, l);
            return new PurchaseProductResponse();
        });
        On<GetActiveLicences, GetActiveLicencesResponse>(WireCommunicationType.GET_ACTIVE_LICENCES_REQUEST, (r, u) => new GetActiveLicencesResponse { LicenceTitles = licences.Where(x => LicenceUser(x) == u.UserId).ToList() });
        On<HideLicence, HideLicenceResponse>(WireCommunicationType.HIDE_LICENCE_REQUEST, (r, u) =>
        {
            LicenceTitles x = licences.FirstOrDefault(l => l.LicenceId == r.LicenceId && LicenceUser(l) == u.UserId);
            if (x == null) return Status(new HideLicenceResponse(), StatusCode.RECORD_NOT_FOUND);
            x.IsHidden = true;
            return new HideLicenceResponse();
        });
        On<DeleteLicence, DeleteLicenceResponse>(WireCommunicationType.DELETE_LICENCE_REQUEST, (r, u) =>
            licences.RemoveAll(l => l.LicenceId == r.LicenceId && LicenceUser(l) == u.UserId) > 0 ? new DeleteLicenceResponse() : Status(new DeleteLicenceResponse(), StatusCode.RECORD_NOT_FOUND));
        On<GetUserStoreBalanceRequest, GetUserStoreBalanceResponse>(WireCommunicationType.GET_USER_STORE_BALANCE_REQUEST, (r, u) => new GetUserStoreBalanceResponse
        { Balance = u.Balance, TitleSlots = u.TitleSlots, SavvyQueries = u.SavvyQueries, TitleSlotPrice = seed.TitleSlotPrice, SavvyQueryPrice = seed.SavvyQueryPrice });
        On<PurchaseUnitProductRequest, PurchaseUnitProductResponse>(WireCommunicationType.PURCHASE_UNIT_PRODUCT_REQUEST, (r, u) =>
        {
            if (!PurchasesPaid) return Status(new PurchaseUnitProductResponse(), StatusCode.INSUFFICIENT_FUNDS);
            if (r.TransactionType == global::Common.Utility.TransactionType.CasualSale) u.TitleSlots += r.Quantity; else u.SavvyQueries += r.Quantity;
            return Status(new PurchaseUnitProductResponse(), StatusCode.SUCCESS);
        });
        On<ValidateAffiliateCode, ValidateAffiliateCodeResponse>(WireCommunicationType.VALIDATE_AFFILIATE_CODE_REQUEST, (r, _) =>
        {
            ServerSeed.AffiliateCode c = seed.AffiliateCodes.FirstOrDefault(x => string.Equals(x.Code, r.AffiliateCode, StringComparison.OrdinalIgnoreCase) && x.PublisherId == r.PublisherId);
            return c == null ? Status(new ValidateAffiliateCodeResponse(), StatusCode.RECORD_NOT_FOUND)
                : new ValidateAffiliateCodeResponse { AffiliateCodeId = c.Id, ReductionAmount = c.ReductionAmount, ReductionType = c.ReductionType };
        });
        On<GetCreditPacks, GetCreditPacksResponse>(WireCommunicationType.GET_CREDIT_PACKS_REQUEST, (r, _) => new GetCreditPacksResponse(StatusCode.SUCCESS, r.ProtocolId, r.SessionRef, 0, seed.CreditPacks));
        On<PutCreditPurchaseIntent, PutCreditPurchaseIntentR>(WireCommunicationType.PUT_CREDIT_PURCHASE_INTENT_REQUEST, (r, u) =>
        {
            if (seed.CreditPacks.All(p => p.Id != r.CreditPackId)) return Status(new PutCreditPurchaseIntentR(), StatusCode.RECORD_NOT_FOUND);
            Guid intent = Guid.NewGuid();
            intents[intent] = u.UserRef;
            return new PutCreditPurchaseIntentR { PublisherRef = r.PublisherRef, StoreId = r.StoreId, CreditPackId = r.CreditPackId, PaymentIntentId = intent.ToString() };
        });
        On<ExecuteCreditPurchaseIntent, ExecuteCreditPurchaseIntentResponse>(WireCommunicationType.EXECUTE_CREDIT_PURCHASE_INTENT_REQUEST, (r, u) =>
        {
            CreditPack pack = seed.CreditPacks.FirstOrDefault(p => p.Id == r.CreditPackId);
            if (pack == null) return Status(new ExecuteCreditPurchaseIntentResponse(), StatusCode.RECORD_NOT_FOUND);
            if (!PurchasesPaid) return Status(new ExecuteCreditPurchaseIntentResponse(), StatusCode.INSUFFICIENT_FUNDS);
            u.Balance += pack.Coins;
            return new ExecuteCreditPurchaseIntentResponse();
        });

        // Announcements
        On<GetAnnouncements, GetAnnouncementsResponse>(WireCommunicationType.GET_ANNOUNCEMENT_DATA_REQUEST, (r, u) =>
        {
            // Each user's copy is new until that user's read receipt for it came in.
            List<Announcement> list = seed.Announcements.Where(a => a.PublisherId == Publisher(r.PublisherRef)?.Id && a.PublishBy <= DateTime.UtcNow && a.LastModificationDate > r.ServerTimeStamp)
                .Select(a => { Announcement copy = ProtoBuf.Serializer.DeepClone(a); copy.IsNew = !readReceipts.Contains((a.TableGuid, u.UserId)); return copy; }).ToList();
            return new GetAnnouncementsResponse { Announcements = list, Rejections = new List<Announcement>(), Comments = comments.Where(c => list.Any(a => a.TableId == c.AnnouncementId)).ToList() };
        });
        On<GetAnnouncementScores, GetAnnouncementScoresResponse>(WireCommunicationType.GET_ANNOUNCEMENT_SCORES_REQUEST, (r, _) => new GetAnnouncementScoresResponse
        {
            AnnouncementScores = seed.Announcements.Where(a => a.PublisherId == Publisher(r.PublisherRef)?.Id && a.AllowScoreDisplay)
                .ToDictionary(a => a.TableGuid, a => ratings.Where(x => x.Key.Item1 == a.TableGuid).Select(x => (int)x.Value).DefaultIfEmpty(0).Sum())
        });
        On<GetAnnouncementAttachments, GetAnnouncementAttachmentsResponse>(WireCommunicationType.GET_ANNOUNCEMENT_ATTACHMENTS_REQUEST, (r, _) =>
        {
            Announcement a = seed.Announcements.FirstOrDefault(x => x.TableGuid == r.AnnouncementRef);
            return a == null ? Status(new GetAnnouncementAttachmentsResponse(), StatusCode.RECORD_NOT_FOUND)
                : new GetAnnouncementAttachmentsResponse { Attachments = seed.AnnouncementAttachments.Where(x => x.AnnouncementId == a.TableId && x.LastModificationDate > r.LastAttachmentRequestDate).ToList() };
        });
        On<PutAnnouncementReadReceiptUpload, PutAnnouncementReadReceiptUploadResponse>(WireCommunicationType.ANNOUNCEMENTS_READRECEIPT_UP, (r, u) =>
        {
            if (seed.Announcements.All(a => a.TableGuid != r.AnnouncementRef)) return Status(new PutAnnouncementReadReceiptUploadResponse(), StatusCode.RECORD_NOT_FOUND);
            readReceipts.Add((r.AnnouncementRef, u.UserId));
            return new PutAnnouncementReadReceiptUploadResponse();
        });
        On<PutAnnouncementCommentUpload, PutAnnouncementCommentUploadResponse>(WireCommunicationType.ANNOUNCEMENT_COMMENT_UP, (r, u) =>
        {
            Announcement a = seed.Announcements.FirstOrDefault(x => x.TableId == r.AnnouncementId);
            if (a == null || !a.AllowComments) return Status(new PutAnnouncementCommentUploadResponse(), a == null ? StatusCode.RECORD_NOT_FOUND : StatusCode.LOCKED);
            AnnouncementComment c = new AnnouncementComment { TableId = comments.Count + 1, UserId = u.UserId, UserName = u.UserName, UserEmail = u.UserName, AnnouncementId = a.TableId, Content = r.Comment, CreationDate = DateTime.UtcNow, LastModificationDate = DateTime.UtcNow };
            comments.Add(c);
            return new PutAnnouncementCommentUploadResponse { Comment = c };
        });
        On<PutAnnouncementRating, PutAnnouncementRatingResponse>(WireCommunicationType.ANNOUNCEMENT_RATING_UP, (r, u) =>
        {
            if (seed.Announcements.All(a => a.TableGuid != r.AnnouncementRef)) return Status(new PutAnnouncementRatingResponse(), StatusCode.RECORD_NOT_FOUND);
            ratings[(r.AnnouncementRef, u.UserId)] = r.Rating;
            return new PutAnnouncementRatingResponse();
        });

        // Global notes
        On<GetGlobalNotesForVersion, GetGlobalNotesForVersionResponse>(WireCommunicationType.GET_GLOBAL_NOTES_FOR_VERSION_REQUEST, (r, _) =>
        {
            List<GlobalNote> list = notes.Where(n => noteVersions[n.TableId] == r.VersionRef && n.LastModified > r.LastSync).ToList();
            return new GetGlobalNotesForVersionResponse { Notes = list, Ranges = ranges.Where(g => list.Any(n => n.TableId == g.GlobalNoteId)).ToList() };
        });
        On<PutGlobalNote, PutGlobalNoteResponse>(WireCommunicationType.PUT_GLOBAL_NOTE_REQUEST, (r, u) =>
        {
            foreach (GlobalNote n in r.Notes.OfType<GlobalNote>())
            {
                long old = n.TableId;
                n.TableId = notes.Count + 1;
                n.UserId = u.UserId;
                n.LastModified = DateTime.UtcNow;
                notes.Add(n);
                noteVersions[n.TableId] = r.VersionRef;
                foreach (GlobalNoteRange g in r.Ranges.OfType<GlobalNoteRange>().Where(g => g.GlobalNoteId == old)) { g.GlobalNoteId = n.TableId; g.TableId = ranges.Count + 1; ranges.Add(g); }
            }
            return new PutGlobalNoteResponse();
        });

        // User books and chat
        On<UploadUserBook, UploadUserBookResponse>(WireCommunicationType.PUT_USER_TITLE_REQUEST, (r, u) =>
        {
            if (r.BookBytes == null || r.BookBytes.Length == 0) return Status(new UploadUserBookResponse(), StatusCode.NULL_ARGUMENT);
            UserUploadedTitle t = new UserUploadedTitle { TableId = userTitles.Count + 1, TableGuid = Guid.NewGuid(), UserId = u.UserId, TitleId = userTitles.Count + 1, BookName = r.BookName, CreationDate = DateTime.UtcNow, LastModified = DateTime.UtcNow };
            userTitles.Add((u.UserId, t));
            return new UploadUserBookResponse { BookName = r.BookName, TitleRef = t.TableGuid, VersionRef = Guid.NewGuid() };
        });
        On<GetProcessingUserTitles, GetProcessingUserTitlesResponse>(WireCommunicationType.GET_PROCESSING_USER_TITLES_REQUEST, (r, u) => new GetProcessingUserTitlesResponse { UploadedTitles = userTitles.Where(t => t.UserId == u.UserId).Select(t => t.Title).ToList() });
        On<DeleteUserTitle, DeleteUserTitleResponse>(WireCommunicationType.DELETE_USER_TITLE_REQUEST, (r, u) =>
            userTitles.RemoveAll(t => t.UserId == u.UserId && t.Title.TableGuid == r.UserUploadedTitleRef) > 0 ? new DeleteUserTitleResponse() : Status(new DeleteUserTitleResponse(), StatusCode.RECORD_NOT_FOUND));
        On<GetChatTitlesRequest, GetChatTitlesResponse>(WireCommunicationType.GET_CHAT_TITLES_REQUEST, (r, _) => new GetChatTitlesResponse(StatusCode.SUCCESS,
            seed.Versions.Select((v, i) => new ChatTitle { TableId = i + 1, TableGuid = v.VersionRef, VersionId = v.VersionRef, Title = v.Title, IsActive = chatStates.ContainsKey(v.VersionRef) }).ToList()), true);
        On<GetChatModelsRequest, GetChatModelsResponse>(WireCommunicationType.GET_CHAT_MODELS_REQUEST, (r, _) => new GetChatModelsResponse(StatusCode.SUCCESS, seed.ChatModels), true);
        On<PostProcessBook, PostProcessBookR>(WireCommunicationType.POST_PROCESS_BOOK_REQUEST, (r, _) =>
        {
            if (seed.Versions.All(v => v.VersionRef != r.VersionRef)) return Status(new PostProcessBookR(), StatusCode.RECORD_NOT_FOUND);
            chatStates[r.VersionRef] = global::Common.Utility.ProfessorProcessingState.Processed;
            return new PostProcessBookR();
        });
        On<GetChatTitleStateRequest, GetChatTitleStateResponse>(WireCommunicationType.GET_CHAT_TITLE_STATE_REQUEST, (r, _) => new GetChatTitleStateResponse
        {
            VersionRef = r.VersionRef,
            ProfessorProcessingState = chatStates.TryGetValue(r.VersionRef, out var s) ? s : default
        });

        // In-app purchase receipts: intents are recorded, purchases answer unpaid unless a test sets PurchasesPaid.
        On<PutPurchaseIntent, PutPurchaseIntentR>(WireCommunicationType.PUTPURCHASEINTENT_REQUEST, (r, u) =>
        {
            Guid tx = Guid.NewGuid();
            intents[tx] = u.UserRef;
            return new PutPurchaseIntentR { PublisherRef = r.PublisherRef, StoreId = r.StoreId, ProductCode = r.ProductCode, TransactionRef = tx };
        });
        On<RequTransactionRef, RequTransactionRefR>(WireCommunicationType.TRANSACTIONREF_REQUEST, (r, u) =>
        {
            Guid tx = Guid.NewGuid();
            intents[tx] = u.UserRef;
            return new RequTransactionRefR { TransactionRef = tx };
        });
        On<PutCancelIntent, PutCancelIntentR>(WireCommunicationType.CANCELPURCHASEINTENT_REQUEST, (r, _) => intents.Remove(r.TransactionRef) ? new PutCancelIntentR() : Status(new PutCancelIntentR(), StatusCode.RECORD_NOT_FOUND));
        On<PutPurchaseConfirm, PutPurchaseConfirmR>(WireCommunicationType.PUTPURCHASECONFIRM_REQUEST, (r, u) =>
            !intents.ContainsKey(r.TransactionRef) ? Status(new PutPurchaseConfirmR(), StatusCode.RECORD_NOT_FOUND) : Paid(u, r.TransactionRef, new PutPurchaseConfirmR()));
        On<PutPurchase, PutPurchaseR>(WireCommunicationType.PUTPURCHASE_REQUEST, (r, u) => Paid(u, Guid.Empty, new PutPurchaseR()));
        On<PutAppReceipt, PutAppReceiptR>(WireCommunicationType.PUTAPPRECEIPT_REQUEST, (r, u) => Paid(u, Guid.Empty, new PutAppReceiptR()));

        // User content sync: rows are kept per user and version, and handed back by time of change.
        On<PutUc, PutUcR>(WireCommunicationType.UC_UPLOAD_REQUEST, (r, u) =>
        {
            var rows = Content(u, r.VersionRef);
            DateTime now = DateTime.UtcNow;
            foreach (UCTableRows table in r._NewRows.Concat(r._ModifiedRows))
                foreach (UCDataRow row in table.TransportRows)
                    rows[row.RowReference] = (table.TableReference, row.Data, rows.TryGetValue(row.RowReference, out var old) ? old.Created : now, now, false);
            foreach (UCTableRows table in r._DeletedRows)
                foreach (UCDataRow row in table.TransportRows)
                    rows[row.RowReference] = (table.TableReference, row.Data, rows.TryGetValue(row.RowReference, out var old) ? old.Created : now, now, true);
            return new PutUcR { VersionRef = r.VersionRef, ServerTimestamp = now };
        });
        On<RequUc, RequUcR>(WireCommunicationType.UC_DOWNLOAD_REQUEST, (r, u) =>
        {
            var rows = Content(u, r.VersionRef).Where(x => x.Value.Modified > r.LastSyncTime).ToList();
            return new RequUcR
            {
                VersionRef = r.VersionRef,
                ServerTimestamp = DateTime.UtcNow,
                NewRows = Group(rows.Where(x => !x.Value.Deleted && x.Value.Created > r.LastSyncTime)),
                ModifiedRows = Group(rows.Where(x => !x.Value.Deleted && x.Value.Created <= r.LastSyncTime)),
                DeletedRows = Group(rows.Where(x => x.Value.Deleted))
            };
        });
        On<RequMigratableUc, RequMigratableUcR>(WireCommunicationType.MIGRATABLE_UC_DOWNLOAD_REQUEST, (r, u) =>
            new RequMigratableUcR { VersionRef = r.VersionRef, NewRows = Group(Content(u, r.VersionRef).Where(x => !x.Value.Deleted)) });

        // User forms
        On<PutUserFormsUpload, PutUserFormsUploadResponse>(WireCommunicationType.USERFORMS_UP, (r, u) =>
        {
            foreach (UserFormSubmission s in r._UserFormSubmissions ?? Enumerable.Empty<UserFormSubmission>())
            {
                submissions.RemoveAll(x => x.Submission.TableGuid == s.TableGuid);
                s.UserId = u.UserId;
                s.LastModificationDate = DateTime.UtcNow;
                submissions.Add((u.UserId, s, r.SubmissionToTitles != null && r.SubmissionToTitles.TryGetValue(s.TableGuid, out var titles) ? titles.ToList() : new List<Guid>()));
            }
            return new PutUserFormsUploadResponse();
        });
        On<PutUserFormsDownload, PutUserFormsDownloadResponse>(WireCommunicationType.USERFORMS_DOWN, (r, u) => new PutUserFormsDownloadResponse
        {
            Submissions = submissions.Where(x => x.UserId == u.UserId && x.Titles.Contains(r.TitleRef) && x.Submission.LastModificationDate > r.ServerTimeStamp).Select(x => x.Submission).ToList()
        });
        On<PutUserFormAttachmentUpload, PutUserFormAttachmentUploadResponse>(WireCommunicationType.USERFORMS_ATTACHMENTS_UP, (r, u) =>
        {
            if (!submissions.Any(x => x.UserId == u.UserId && x.Submission.TableGuid == r.UserFormSubmissionRef)) return Status(new PutUserFormAttachmentUploadResponse(), StatusCode.RECORD_NOT_FOUND);
            attachments[r.UserFormSubmissionRef] = r.Attachments.OfType<UserFormSubmissionAttachment>().ToList();
            return new PutUserFormAttachmentUploadResponse();
        });
        On<PutUserFormAttachmentDownload, PutUserFormAttachmentDownloadResponse>(WireCommunicationType.USERFORMS_ATTACHMENTS_DOWN, (r, u) => new PutUserFormAttachmentDownloadResponse
        {
            Attachments = submissions.Any(x => x.UserId == u.UserId && x.Submission.TableGuid == r.UserFormSubmissionRef) && attachments.TryGetValue(r.UserFormSubmissionRef, out var list) ? list : new List<UserFormSubmissionAttachment>()
        });
        On<PutUserReadReceiptUpload, PutUserReadReceiptUploadResponse>(WireCommunicationType.USERFORMS_READRECEIPT_UP, (r, u) =>
        {
            UserFormSubmission s = submissions.FirstOrDefault(x => x.UserId == u.UserId && x.Submission.TableGuid == r.UserFormSubmissionRef).Submission;
            if (s == null) return Status(new PutUserReadReceiptUploadResponse(), StatusCode.RECORD_NOT_FOUND);
            s.UserReadReceiptNeeded = false;
            return new PutUserReadReceiptUploadResponse();
        });

        // Telemetry and history
        On<PutLog, PutLogR>(WireCommunicationType.PUTLOG_REQUEST, (r, u) => { Note("log " + r.LogBody); return new PutLogR(); });
        On<PutActivity, PutActivityR>(WireCommunicationType.PUTACTIVITY_REQUEST, (r, u) => { foreach (TitleActivity a in r.Activity) Note("activity " + a.TitleRef + " x" + a._Activity?.Count); return new PutActivityR(); });
        On<PutOperation, PutOperationR>(WireCommunicationType.PUTOPERATION_REQUEST, (r, u) => { Note("operation " + r.CompletedOp + " " + r.JsonArgs); return new PutOperationR(); });
        On<DeleteHistory, DeleteHistoryResponse>(WireCommunicationType.DELETE_HISTORY_REQUEST, (r, u) => { Note("history deleted " + r.VersionRef); return new DeleteHistoryResponse(); });
    }

    private void Note(string text) => received.Add(text);

    /// <summary>A store purchase: unpaid (nothing charged or granted) unless a test set PurchasesPaid.</summary>
    private T Paid<T>(ServerSeed.Account u, Guid transactionRef, T response)
    {
        if (!PurchasesPaid) return Status(response, StatusCode.INSUFFICIENT_FUNDS);
        intents.Remove(transactionRef);
        Note("purchase " + u.UserName);
        return response;
    }

    private Dictionary<Guid, (TableRef Table, byte[] Data, DateTime Created, DateTime Modified, bool Deleted)> Content(ServerSeed.Account u, Guid versionRef)
    {
        if (!userContent.TryGetValue((u.UserId, versionRef), out var rows)) userContent[(u.UserId, versionRef)] = rows = new();
        return rows;
    }

    private static List<UCTableRows> Group(IEnumerable<KeyValuePair<Guid, (TableRef Table, byte[] Data, DateTime Created, DateTime Modified, bool Deleted)>> rows) =>
        rows.GroupBy(x => x.Value.Table).Select(g => new UCTableRows(g.Key, g.Select(x => (IUCDataRow)new UCDataRow(x.Key, x.Value.Data)).ToList())).ToList();

    private ServerSeed.Account Find(string userName, string password) =>
        accounts.FirstOrDefault(a => string.Equals(a.UserName, userName, StringComparison.OrdinalIgnoreCase) && a.Password == password);

    private Guid Open(ServerSeed.Account account)
    {
        Guid session = Guid.NewGuid();
        sessions[session] = account;
        return session;
    }

    private ProvLoginResponse ProvLogin(ServerSeed.Account a) => a == null ? Status(new ProvLoginResponse(), StatusCode.INVALID_USERNAME_PASSWORD)
        : Status(new ProvLoginResponse { SessionRef = Open(a), UserRef = a.UserRef, UserName = a.UserName, SaltedValue = a.Hash, UserPermissions = a.Permissions }, StatusCode.SUCCESS);

    private ServerSeed.Account NewAccount(string userName, string password)
    {
        ServerSeed.Account a = new ServerSeed.Account { UserId = accounts.Max(x => x.UserId) + 1, UserRef = Guid.NewGuid(), UserName = userName, Password = password };
        accounts.Add(a);
        return a;
    }

    private ServerSeed.Publisher Publisher(Guid publisherRef) => seed.Publishers.FirstOrDefault(p => p.Ref == publisherRef);

    private StoreListing Listing(Guid listingRef) => seed.Listings.FirstOrDefault(l => l.TableGuid == listingRef);

    private ProductDefinition Product(StoreListing l) => seed.Products.FirstOrDefault(p => p.TableId == l.ProductId);

    private StoreListingTermLength Term(long productId) => seed.Terms.FirstOrDefault(t => seed.Listings.Any(l => l.TableId == t.StoreListingId && l.ProductId == productId));

    /// <summary>Active listings whose name, description or tags hold every word of the query.</summary>
    private IEnumerable<StoreListing> Search(string query)
    {
        string[] words = (query ?? "").Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        return seed.Listings.Where(l => l.IsActive && words.All(w =>
            (l.Name + " " + l.Description + " " + string.Join(" ", l.Tags ?? Array.Empty<string>())).Contains(w, StringComparison.OrdinalIgnoreCase)));
    }

    private StoreListingProductInfo ProductInfoOf(StoreListing l) => new StoreListingProductInfo
    {
        StoreListing = l,
        ProductDefinition = Product(l),
        Prices = seed.Terms.Where(t => t.StoreListingId == l.TableId).ToList(),
        SalePrices = new List<StoreListingTermSale>()
    };

    private IEnumerable<SubscribedInfo> Titles(StoreListing l) => seed.Versions.Where(v => v.ListingId == l.TableId).Select(v => new SubscribedInfo
    {
        TitleRef = l.TableGuid,
        TitleName = v.Title,
        ProductName = l.Name,
        ProductCode = Product(l)?.ProductCode,
        MasterCode = Product(l)?.MasterCode,
        StartDate = l.StartDate,
        EndDate = l.EndDate,
        Versions = new List<VersionInfo> { new VersionInfo { VersionRef = v.VersionRef, MetaData = new RowSerializer().Serialize(TableRef.VersionMeta, v.Meta) } }
    });

    private readonly Dictionary<long, (long UserId, long ListingId)> licenceOwners = new();

    private long LicenceUser(LicenceTitles l) => licenceOwners[l.LicenceId].UserId;

    private bool Owns(ServerSeed.Account u, LicenceTitles l, StoreListing listing) => u != null && licenceOwners[l.LicenceId] == (u.UserId, listing.TableId);

    private void Grant(ServerSeed.Account u, StoreListing l)
    {
        LicenceTitles licence = new LicenceTitles { LicenceId = licences.Count + 1, IsFree = Product(l)?.IsFreeProduct ?? false, ExpiryDate = DateTime.UtcNow.AddDays(seed.Terms.FirstOrDefault(t => t.StoreListingId == l.TableId)?.TermLength ?? 0), Titles = Titles(l).Select(t => t.TitleName).ToList() };
        licenceOwners[licence.LicenceId] = (u.UserId, l.TableId);
        licences.Add(licence);
    }

    /// <summary>The publishers of the user's licences, each with the titles they hold.</summary>
    private List<SubscribedPublisherInfo> Owned(ServerSeed.Account u, Guid publisherRef) => seed.Publishers
        .Where(p => publisherRef == Guid.Empty || p.Ref == publisherRef)
        .Select(p =>
        {
            List<SubscribedInfo> titles = seed.Listings.Where(l => l.PublisherId == p.Id && licences.Any(x => Owns(u, x, l))).SelectMany(Titles).ToList();
            return new SubscribedPublisherInfo { PublisherRef = p.Ref, Name = p.Name, Titles = titles, TotalTitles = titles.Count };
        }).ToList();

    private void Download(HttpListenerContext context, RequDownload r)
    {
        ServerSeed.Version v;
        lock (gate)
        {
            ServerSeed.Account u = User(r);
            if (u == null) { context.Response.StatusCode = 403; return; }
            v = seed.Versions.FirstOrDefault(x => x.VersionRef == r.VersionRef);
            if (v != null && !licences.Any(x => licenceOwners[x.LicenceId] == (u.UserId, v.ListingId))) { context.Response.StatusCode = 403; return; }
        }
        if (v == null) { context.Response.StatusCode = 404; return; }
        byte[] file = Encoding.UTF8.GetBytes(v.File);
        int start = (int)Math.Min(r.StartingOffset, file.Length);
        int count = (int)Math.Min(r.ByteCount, file.Length - start);
        context.Response.StatusCode = 200;
        context.Response.OutputStream.Write(file, start, count);
    }

    /// <summary>Streams, as server-sent events, the catalogue entries that match the chat prompt.</summary>
    private void Chat(HttpListenerContext context, PostChatRequest r)
    {
        List<StoreListing> found;
        lock (gate)
        {
            if (User(r) == null) { context.Response.StatusCode = 403; return; }
            found = Search(r.ChatRequest?.Prompt).ToList();
        }
        context.Response.StatusCode = 200;
        context.Response.ContentType = "text/event-stream";
        StringBuilder events = new StringBuilder();
        foreach (StoreListing l in found) events.Append("data: " + l.Name + ": " + l.Description + "\n\n");
        events.Append("data: [DONE]\n\n");
        byte[] body = Encoding.UTF8.GetBytes(events.ToString());
        context.Response.OutputStream.Write(body, 0, body.Length);
    }
}
