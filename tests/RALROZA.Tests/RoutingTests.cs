/*
 * Tests the message router end to end. Each test starts a StubServer on a free loopback port,
 * copies the Android branding database into a fresh temp folder, points its site URL at the
 * server, and launches a ReaderApplication over that folder. Requests are posted as the page's
 * JSON messages carrying a url, a fixed sequence, a session and a version; the reply the router
 * sends back through the View is parsed and checked. Some tests skip the router and call the
 * presenters and the sync manager that CommonFactory builds against the same server. The
 * Collection attribute makes tests in that collection run one at a time, since they go through the
 * static ReaderApplication.Current.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Interfaces.Views;
using Newtonsoft.Json.Linq;
using Presenter;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Controllers;
using RALROZA.Controllers.Interfaces;
using RALROZA.Controllers.Utilities;
using RALROZA.Interfaces;
using RALROZA.Model;
using RALROZA.Model.sqlitenet;
using RALROZA.Model.sqlitenet.Book;
using RALROZA.Model.sqlitenet.Configuration;
using RALROZA.Model.sqlitenet.Content;
using RALROZA.Presenters.Default;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Views.Interfaces;
using Server;
using Xunit;

namespace RALROZA.Tests
{
    /// <summary>
    /// The routes of 003 posted through ReaderApplication.Current.Router as the page posts them,
    /// against stubs/Server started in-process.
    /// </summary>
    [Collection("ReaderApplication")]
    public class RoutingTests : IDisposable
    {
        /// <summary>
        /// The account the server accepts; the SSO handler below answers with this same name.
        /// </summary>
        private const string Reader = "reader@example.org";
        private const string ReaderPassword = "correct horse";

        /// <summary>
        /// A GUID in the folder name keeps each test's files separate from the others.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "routing-" + Guid.NewGuid());
        private readonly StubServer server;
        private readonly ReaderApplication app;

        public RoutingTests()
        {
            Directory.CreateDirectory(root);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = StubServer.Start(port);

            string repository = Path.Combine(root, "BrandingRepository.db");
            File.Copy(Path.Combine(RepositoryDir(), "001_Android", "Assets", "BrandingRepository.db"), repository);
            using (var db = SqliteKey.Open(repository, null))
            {
                // The application reads its server address from this table, so every call it makes
                // reaches the local server.
                db.Execute("UPDATE AppBranding SET SiteUrl = ?", server.Url);
            }

            // The library key passed here, obrefen, is expected back as LibraryKey in the login
            // reply.
            app = new ReaderApplication(Platform.Android, new TestPlatformFactory(), repository, root, "obrefen", "4.0.11", "5410", 800, 600, false);
            app.CommonFactory.CreateConfiguration(null);
            app.Launch();
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time. Two folders up from its
        /// directory is the folder that holds 001_Android, whatever the working directory is.
        /// </summary>
        private static string RepositoryDir([CallerFilePath] string file = null) => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

        public void Dispose()
        {
            server.Dispose();
            // IOException is swallowed so that a failed cleanup does not fail the test.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary>
        /// Posts the message as the page does and returns the JSON the router hands back to it.
        /// </summary>
        private JObject Post(string url, object data, Guid session = default, int version = -1)
        {
            // A new View for each post, so Sent holds the reply to this message and nothing
            // earlier.
            var view = new View();
            ReaderApplication.Current.Router.PostMessage(JObject.FromObject(new { url, sequence = "9", session, version, data }).ToString(), view);
            // Post expects the reply to arrive during PostMessage; if it does not, Sent is still
            // null and parsing throws.
            var reply = JObject.Parse((string)view.Sent);
            Assert.Equal(url, (string)reply["url"]);
            Assert.Equal("9", (string)reply["sequence"]);
            return reply;
        }

        private Guid Login(string username = Reader, string password = ReaderPassword)
        {
            var reply = Post("login/login", new { Username = username, Password = password });
            // status is the router's outcome string, while the handler's own StatusCode is in
            // data.Result, which Result reads.
            Assert.Equal("Success", (string)reply["status"]);
            return (Guid)reply["data"]["Session"];
        }

        private static StatusCode Result(JObject reply) => reply["data"]["Result"].ToObject<StatusCode>();

        /// <summary>
        /// Leaves a version as the library sync and an earlier open with the licence server's key
        /// would have: stored in the library, licensed to the user or not, and its book (written
        /// under a key of the test's own) open in the session.
        /// </summary>
        private int OpenBook(Guid session, bool licensed)
        {
            var user = app.AppSession.LoggedInSessions[session].User;
            Guid titleRef = Guid.NewGuid(), versionRef = Guid.NewGuid();
            // ParseVersion is given a fresh publisher, title and version reference with Release
            // status. The row it returns supplies the local Id and TitleId used below.
            var version = app.CommonFactory.CreateConfiguration(user).ParseVersion(new SubscribedPublisherInfo { PublisherRef = Guid.NewGuid() },
                new SubscribedInfo { TitleRef = titleRef }, new VersionInfo { VersionRef = versionRef, VersionStatus = (short)VersionStatus.Release });
            if (licensed)
            {
                // The configuration database is opened with the key that EmptyCK derives for the
                // root folder. TestPlatformFactory hands the application the same ICK, so these
                // rows land where the application reads them.
                using (var db = SqliteKey.Open(Path.Combine(app.AppBranding.RootPath, app.AppBranding.ConfigurationName), new EmptyCK().GetPlatformString(root)))
                {
                    db.Insert(new VersionLicense { LocalVersionId = version.Id, UserId = user.Id, VersionRef = versionRef, TitleRef = titleRef });
                    // The title licence ends a day from now, so it is current while the test runs.
                    db.Insert(new TitleLicense { LocalTitleId = version.TitleId, TitleRef = titleRef, UserId = user.Id, EndDate = DateTime.UtcNow.AddDays(1) });
                }
            }

            var factory = new BookClassFactory(Path.Combine(app.AppBranding.RootPath, "Library"), null);
            // Content is written under the test's own key, and LoadBook below must be given that
            // same key to read it.
            using (var content = new Content("book-key", factory.GetPath(versionRef, titleRef, BookClassFactory.ContentFile), null))
            {
                // The second argument is 0 for Part One and Part Two, which getInitial returns as
                // roots, and 1 for Chapter 1, which it leaves out.
                content.AddHeader(1, 0, "Part One", 1);
                content.AddHeader(2, 1, "Chapter 1", 0);
                content.AddHeader(3, 0, "Part Two", 0);
            }
            // The route finds the book in OpenBooks under the local version id posted with the
            // message.
            app.AppSession.LoggedInSessions[session].OpenBooks[version.Id] = factory.LoadBook(version.Id, "book-key", versionRef, titleRef);
            return version.Id;
        }

        [Fact]
        public void LoginWithTheRightPasswordOpensASessionAndLogoutEndsIt()
        {
            // A wrong password yields INVALID_USERNAME_PASSWORD in data.Result and Guid.Empty as
            // the session.
            var wrong = Post("login/login", new { Username = Reader, Password = "wrong" });
            Assert.Equal(StatusCode.INVALID_USERNAME_PASSWORD, Result(wrong));
            Assert.Equal(Guid.Empty, (Guid)wrong["data"]["Session"]);

            var first = Post("login/login", new { Username = Reader, Password = ReaderPassword, RememberMe = true });
            // The first login into the fresh folder reports LoginNoLocalData; the login after
            // logout reports Success.
            Assert.Equal(StatusCode.LoginNoLocalData, Result(first));
            Assert.Equal(Reader, (string)first["data"]["Username"]);
            Assert.Equal("obrefen", (string)first["data"]["LibraryKey"]);
            Guid session = (Guid)first["data"]["Session"];
            Assert.Equal(Reader, app.AppSession.LoggedInSessions[session].User.Value);
            Assert.Equal("Success", (string)Post("storefront/getUserStoreBalance", new { }, session)["status"]);

            // Logging out with InvalidateUser removes the session, after which the same session is
            // refused before any handler runs.
            Assert.Equal("Success", (string)Post("login/logout", new { InvalidateUser = true }, session)["status"]);
            Assert.False(app.AppSession.LoggedInSessions.ContainsKey(session));
            Assert.Equal("AuthenticationFailed", (string)Post("storefront/getUserStoreBalance", new { }, session)["status"]);

            var again = Post("login/login", new { Username = Reader, Password = ReaderPassword });
            Assert.Equal(StatusCode.Success, Result(again));
            // A login with no password maps to UncaughtFail.
            Assert.Equal(StatusCode.UncaughtFail, Result(Post("login/login", new { Username = Reader })));

            // SSO is refused until the brand's SSO flag is set. After that, TestPlatformFactory's
            // SsoHandler answers for the reader, and one permission comes back from the server.
            Assert.Equal("UnknownError", (string)Post("login/ssoLogin", new { })["status"]);
            app.ActiveBrand.IsMicrosoftSsoEnabled = true;
            var sso = Post("login/ssoLogin", new { });
            Assert.Equal(StatusCode.Success, Result(sso));
            Assert.Single(sso["data"]["UserPermissions"]);
        }

        [Fact]
        public void AnonymousLoginOnlyWhereTheBrandAllowsIt()
        {
            // Anonymous login fails while the brand flag is off.
            Assert.Equal(StatusCode.UncaughtFail, Result(Post("login/login", new { IsAnonymous = true })));

            app.ActiveBrand.IsAnonymousEnabled = true;
            var reply = Post("login/login", new { IsAnonymous = true });

            Assert.Equal(StatusCode.Success, Result(reply));
            Assert.Equal("Anonymous", (string)reply["data"]["Username"]);
            Assert.True(app.AppSession.LoggedInSessions[(Guid)reply["data"]["Session"]].User.IsAnonymous);
        }

        [Fact]
        public void AccountCreationChecksItsInputBeforeTheServer()
        {
            object Account(string email, string password, string confirm, bool consent) =>
                new { Email = email, Password = password, ConfirmPassword = confirm, PrivacyConsent = consent };

            // The confirmation differs only in the case of its last letter, and the request is
            // still rejected.
            Assert.Equal("InvalidParameters", (string)Post("login/createUserAccount", Account("new@example.org", "long enough", "long enougH", true))["status"]);
            // A seven-character password is rejected even though it matches its confirmation,
            // while the eleven-character one passes.
            Assert.Equal("InvalidParameters", (string)Post("login/createUserAccount", Account("new@example.org", "abcdefg", "abcdefg", true))["status"]);
            // Missing privacy consent has a status of its own.
            Assert.Equal("AwaitingUserMissingConsents", (string)Post("login/createUserAccount", Account("new@example.org", "long enough", "long enough", false))["status"]);

            Assert.Equal("Success", (string)Post("login/createUserAccount", Account("new@example.org", "long enough", "long enough", true))["status"]);
            // Creating the same email again reaches the server, which refuses it with a message
            // containing "already exists".
            var taken = Post("login/createUserAccount", Account("new@example.org", "long enough", "long enough", true));
            Assert.Equal("AuthenticationFailed", (string)taken["status"]);
            Assert.Contains("already exists", (string)taken["error"]["message"]);
            // The new account can log in straight away.
            Login("new@example.org", "long enough");

            Assert.Equal("Success", (string)Post("login/userForgotPassword", new { Email = "new@example.org" })["status"]);
            // An unknown email makes the forgot-password route fail.
            Assert.Equal("UnknownError", (string)Post("login/userForgotPassword", new { Email = "nobody@example.org" })["status"]);
        }

        [Fact]
        public void StorefrontRoutesServeListingsPurchasesLicencesBalanceAndAffiliateCodes()
        {
            Guid session = Login();

            // A Refresh with batch size 2 from index 0 returns the first two listings, in this
            // order.
            var slide = Post("storefront/slideStoreListings", new { ObdevexAction = (int)ObdevexAction.Refresh, BatchSize = 2, Index = 0 }, session);
            Assert.Equal(new[] { "Lighthouse Keeping", "Night Gardens" }, slide["data"]["StoreListings"].Select(l => (string)l["StoreListing"]["Name"]));

            // Flowing publisher 1 from no batches gives a single batch of two cells: index 0 is
            // marked first and index 1 last.
            var flow = Post("storefront/flowStoreListings", new { Batches = new object[0], PublisherId = 1 }, session);
            var cells = Assert.Single(flow["data"]["Batches"])["Nodes"];
            Assert.Equal(new[] { 0, 1 }, cells.Select(c => (int)c["Index"]));
            Assert.Equal(new[] { true, false }, cells.Select(c => (bool)c["IsFirst"]));
            Assert.Equal(new[] { false, true }, cells.Select(c => (bool)c["IsLast"]));

            Guid tide = Guid.Parse("5b000000-0001-4000-8000-000000000001");
            Guid term = Guid.Parse("3c000000-0001-4000-8000-000000000001");
            Guid gardens = Guid.Parse("5b000000-0003-4000-8000-000000000003");
            Assert.Equal("Night Gardens", (string)Post("storefront/getStoreListing", new { StoreListingRef = gardens }, session)["data"]["StoreListingData"]["StoreListing"]["Name"]);
            // TitleImages is keyed by GUID strings, and for this listing the only key equals the
            // listing reference.
            Assert.Equal(new[] { tide.ToString() }, ((JObject)Post("storefront/getStoreListing", new { StoreListingRef = tide }, session)["data"]["TitleImages"]).Properties().Select(p => p.Name));
            // The query does not appear in the name, yet the search still finds Tide Tables.
            Assert.Equal("Tide Tables", (string)Post("storefront/searchStoreListings", new { Query = "almanac" }, session)["data"]["SearchResults"].Single()["Name"]);
            Assert.Equal(2, Post("storefront/getSpotlightProducts", new { }, session)["data"]["SpotlightProducts"].Count());

            // This purchase is made before PurchasesPaid is set, so no licence appears; the paid
            // purchase after it yields exactly one.
            Post("storefront/purchaseProduct", new { StoreListingRef = tide, StoreListingTermRef = term }, session);
            Assert.Empty(Post("storefront/getActiveLicences", new { }, session)["data"]["Licences"]);
            server.PurchasesPaid = true;
            Post("storefront/purchaseProduct", new { StoreListingRef = tide, StoreListingTermRef = term }, session);
            long licence = (long)Assert.Single(Post("storefront/getActiveLicences", new { }, session)["data"]["Licences"])["LicenceId"];
            // A hidden licence stays in the list with IsHidden true; deleting it removes it from
            // the list.
            Assert.Equal("Success", (string)Post("storefront/hideLicence", new { LicenceId = licence }, session)["status"]);
            Assert.True((bool)Assert.Single(Post("storefront/getActiveLicences", new { }, session)["data"]["Licences"])["IsHidden"]);
            Assert.Equal("Success", (string)Post("storefront/deleteLicence", new { LicenceId = licence }, session)["status"]);
            Assert.Empty(Post("storefront/getActiveLicences", new { }, session)["data"]["Licences"]);

            var balance = Post("storefront/getUserStoreBalance", new { }, session)["data"];
            Assert.Equal(250, (int)balance["Balance"]);
            Assert.Equal(100, (int)balance["TitleSlotPrice"]);
            Assert.Equal("Harbour Press", (string)Post("storefront/getPublisherInfo", new { PublisherId = 1 }, session)["data"]["Name"]);

            // The code is valid for publisher 1 only: there it returns id 1 and a reduction of 10,
            // while publisher 2 gets a null id.
            var code = Post("storefront/validateAffiliateCode", new { AffiliateCode = "HARBOUR10", PublisherId = 1 }, session)["data"];
            Assert.Equal(1, (long)code["AffiliateCodeId"]);
            Assert.Equal(10, (int)code["ReductionAmount"]);
            Assert.Equal(JTokenType.Null, Post("storefront/validateAffiliateCode", new { AffiliateCode = "HARBOUR10", PublisherId = 2 }, session)["data"]["AffiliateCodeId"].Type);
        }

        [Fact]
        public void AUserRouteWithoutALoggedInSessionIsRefusedBeforeItsHandlerRuns()
        {
            // With no session, a user route is refused with null data and its handler does not
            // run.
            var none = Post("storefront/getUserStoreBalance", new { });
            Assert.Equal("AuthenticationFailed", (string)none["status"]);
            Assert.Equal(JTokenType.Null, none["data"].Type);

            // An unknown session on a book route is refused the same way.
            Assert.Equal("AuthenticationFailed", (string)Post("tableOfContents/getInitial", new { }, Guid.NewGuid())["status"]);
            // A valid session with an unknown route name gets InvalidParameters.
            Assert.Equal("InvalidParameters", (string)Post("storefront/noSuchRoute", new { }, Login())["status"]);
            // Logout reports success even for a session that does not exist.
            Assert.Equal("Success", (string)Post("login/logout", new { }, Guid.NewGuid())["status"]);
        }

        [Fact]
        public void AnOpenLicensedBookGivesItsTopLevelTableOfContentsThroughTheRoute()
        {
            Guid session = Login();
            int version = OpenBook(session, true);

            // version is the local Id from OpenBook, sent in the message's version field.
            var toc = Post("tableOfContents/getInitial", new { }, session, version);

            Assert.Equal("Success", (string)toc["status"]);
            // Only top-level headers are returned, so Chapter 1 is absent.
            Assert.Equal(new[] { "Part One", "Part Two" }, toc["data"]["rootNodes"].Select(h => (string)h["Value"]));
        }

        [Fact]
        public void BookRoutesRefuseAVersionTheConfigurationDoesNotLicense()
        {
            Guid session = Login();
            int version = OpenBook(session, false);

            var refused = Post("tableOfContents/getInitial", new { }, session, version);

            // Without licence rows the route fails with a message. The version id one past the
            // stored one is reported as not in the library.
            Assert.Equal("UnknownError", (string)refused["status"]);
            Assert.Contains("may not be opened", (string)refused["error"]["message"]);
            Assert.Contains("not in the library", (string)Post("tableOfContents/getInitial", new { }, session, version + 1)["error"]["message"]);
        }

        [Fact]
        public void PauseAndStopRecordTheOpenBooksAsViewedAndTheirReadingTimeForTheServer()
        {
            Guid session = Login();
            int version = OpenBook(session, true);
            var configuration = app.CommonFactory.CreateConfiguration(app.AppSession.LoggedInSessions[session].User);
            Guid titleRef = configuration.VersionInfo[version].TitleRef;

            // SaveLocations marks the open version and title as viewed. RecordActivities sends the
            // reading time to the server and clears the pending activities, as the assertions
            // below check.
            StaticRouteContext.SaveLocations();
            StaticRouteContext.RecordActivities();

            Assert.NotEqual(default, Assert.Single(configuration.VersionLicenseInfo.Values).LastViewed);
            Assert.NotEqual(default, Assert.Single(configuration.TitleLicenseInfo.Values).LastViewed);
            // The server received one activity for the title.
            Assert.Contains("activity " + titleRef + " x1", server.Received);
            Assert.Empty(configuration.GetCurrentActivities());
        }

        [Fact]
        public void CallsNoRouteReachesRunOnTheSyncManagerCommonFactoryCreates()
        {
            var user = app.AppSession.LoggedInSessions[Login()].User;
            var sync = app.CommonFactory.CreateSyncManager(false, Guid.Parse(user.SessionUID));
            var harbour = Guid.Parse("6f1c2a10-0001-4000-8000-000000000001");
            var tideVersion = Guid.Parse("9d000000-0001-4000-8000-000000000001");

            // Each call below goes straight to the server through the sync manager and checks one
            // answer from the server's data.
            Assert.Equal("harbour", sync.GetLibraryConfig("harbour", DateTime.MinValue).LibraryConfig.BrandKey);
            Assert.Single(sync.GetUserPermissions(user.Id, out StatusCode status).UserPermissions);
            Assert.Equal(StatusCode.SUCCESS, status);

            // A note with a new TableGuid and no ranges is put, then read back for the same
            // version.
            sync.PutGlobalNote(tideVersion, new GlobalNote { TableGuid = Guid.NewGuid(), Note = "high water" }, new IGlobalNoteRange[0], out status);
            Assert.Equal("high water", Assert.Single(sync.GetGlobalNotesForVersion(tideVersion, DateTime.MinValue, out status).Notes).Note);

            Guid uploaded = sync.UploadUserBook("Log", new byte[] { 1 }, "log.txt", out status).TitleRef;
            Assert.Single(sync.GetProcessingUserTitles(out status).UploadedTitles);
            sync.DeleteUserTitle(uploaded, out status);
            Assert.Equal(StatusCode.SUCCESS, status);
            // The server holds two chat titles and one chat model.
            Assert.Equal(2, sync.GetChatTitles().ChatTitles.Count());
            Assert.Single(sync.GetChatModels().ChatModels);

            var announcements = new AnnouncementPresenter(app.CommonFactory.CreateConfiguration(user), sync);
            // DownloadNewAnnouncements returns the two announcements it fetched, and
            // GetAllAnnouncements then lists the same two.
            Assert.Equal(2, announcements.DownloadNewAnnouncements(sync, harbour).Count());
            Assert.Equal(2, announcements.GetAllAnnouncements(harbour).Count());
        }

        [Fact]
        public void AnnouncementsAreListedPerPublisherWithTheUsersReadMarks()
        {
            var user = app.AppSession.LoggedInSessions[Login()].User;
            var sync = app.CommonFactory.CreateSyncManager(false, Guid.Parse(user.SessionUID));
            var harbour = Guid.Parse("6f1c2a10-0001-4000-8000-000000000001");
            var lantern = Guid.Parse("6f1c2a10-0002-4000-8000-000000000002");
            var presenter = new AnnouncementPresenter(app.CommonFactory.CreateConfiguration(user), sync);

            presenter.DownloadNewAnnouncements(sync, harbour);
            presenter.DownloadNewAnnouncements(sync, lantern);
            // Each publisher's list holds only its own announcements.
            Assert.Equal(new[] { "Reading room hours", "Spring tides" }, presenter.GetAllAnnouncements(harbour).Select(a => a.Announcement.Title));
            Assert.Equal("New lantern series", Assert.Single(presenter.GetAllAnnouncements(lantern)).Announcement.Title);

            // The read mark must reach the server, because the configuration below shares nothing
            // local with this one.
            presenter.MarkAnnouncementAsRead(Guid.Parse("4d000000-0001-4000-8000-000000000001"));
            // The same user's next sync on another device carries the read mark from the server.
            var other = new AnnouncementPresenter(new Configuration(Path.Combine(root, "other.db"), "key", null, null, null, null), sync);
            // The other configuration is a new file under the same root. The announcement marked
            // as read arrives with IsNew false, and the other with IsNew true.
            other.DownloadNewAnnouncements(sync, harbour);
            Assert.Equal(new[] { ("Reading room hours", true), ("Spring tides", false) }, other.GetAllAnnouncements(harbour).Select(a => (a.Announcement.Title, a.Announcement.IsNew)));
        }

        [Fact]
        public void LoginPresenterMapsWireCodesToViewCodes()
        {
            // Upper-case wire codes map to view codes: both COMM_ERROR and HTTP_ERROR become
            // FailNoInet, UNKOWN becomes UncaughtFail, and INVALID_USERNAME_PASSWORD is returned
            // unchanged.
            Assert.Equal(StatusCode.Success, LoginPresenter.ToViewCode(StatusCode.SUCCESS));
            Assert.Equal(StatusCode.FailNoInet, LoginPresenter.ToViewCode(StatusCode.COMM_ERROR));
            Assert.Equal(StatusCode.FailNoInet, LoginPresenter.ToViewCode(StatusCode.HTTP_ERROR));
            Assert.Equal(StatusCode.UserAlreadyExist, LoginPresenter.ToViewCode(StatusCode.USERNAME_TAKEN));
            Assert.Equal(StatusCode.UserPasswordStrengthFail, LoginPresenter.ToViewCode(StatusCode.PASSWORD_TOO_SHORT));
            Assert.Equal(StatusCode.UncaughtFail, LoginPresenter.ToViewCode(StatusCode.UNKOWN));
            Assert.Equal(StatusCode.INVALID_USERNAME_PASSWORD, LoginPresenter.ToViewCode(StatusCode.INVALID_USERNAME_PASSWORD));
        }

        /// <summary>
        /// Captures the router's reply so that Post can parse it.
        /// </summary>
        private class View : IWebAbstractionLayer
        {
            public object Sent;
            public void SendResponse(object rawResponse) => Sent = rawResponse;
            public object GetViewElement() => null;
        }

        /// <summary>
        /// The platform services the routes ask for: EmptyCK's key, no native purchases.
        /// </summary>
        internal class TestPlatformFactory : IPlatformFactory
        {
            /// <summary>
            /// OpenBook opens the configuration with a new EmptyCK and the same root folder, so it
            /// gets the same key this returns.
            /// </summary>
            public ICK CreateCK() => new EmptyCK();
            public IFileManager CreateFileManager(string rootPath) => null;
            /// <summary>
            /// Services the routes do not use either return null or throw NotSupportedException, so
            /// an unexpected call shows up as a failure.
            /// </summary>
            public ISocketConnector CreateSocketConnector() => new FakeSocketConnector();
            public INativePurchaseHandler CreateNativePurchaseHandler(PurchasePresenter presenter, StorefrontPresenter storefrontPresenter, Guid defaultPublisher, string cultureCode, string storeRoot, ISyncManager syncManager) => null;
            public INativeMediaHandler CreateNativeMediaHandler() => throw new NotSupportedException();
            public INativeMediaHandler CreateNativeMediaHandler(IProgress<ExternalLinkingPayload> externalLinkProg, ExternalLinkingPayload flatPayload, string prefixUrl, Regex vuforia, Regex extLink) => throw new NotSupportedException();
            public INativePrintHandler CreateNativePrintHandler() => throw new NotSupportedException();
            public IShutdownHandler CreateShutdownHandler(string dataRedirectUrl) => throw new NotSupportedException();
            public INativeSsoHandler CreateNativeSsoHandler(string microsoftClientId) => new SsoHandler();
            public INativeOptionsHandler CreateNativeOptionsHandler() => throw new NotSupportedException();
            public string TriggerNativeFileSelector(string title, string defaultExtension, string filter) => throw new NotSupportedException();
        }

        /// <summary>
        /// The platform's sign-in, answered as Microsoft would for the seeded reader.
        /// </summary>
        private class SsoHandler : INativeSsoHandler
        {
            public string ClientId { get; set; }
            public bool IsLoggedIn { get; set; }
            public Task<AuthenticatedUser> SsoLoginAsync(string tenantOverride) => throw new NotSupportedException();
            public Task<AuthenticatedUser> SsoLoginWindowsAsync(string tenantOverride) => throw new NotSupportedException();
            /// <summary>
            /// Only SsoLoginXamarinAsync is answered, with the reader's name and a token; the other
            /// sign-in variants throw.
            /// </summary>
            public Task<AuthenticatedUser> SsoLoginXamarinAsync(string tenantOverride) => Task.FromResult(new AuthenticatedUser(Reader, "sso-reader-token"));
            public Task SsoLogoutAsync(string tenantOverride) => throw new NotSupportedException();
        }
    }
}
