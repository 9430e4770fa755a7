/*
 * Runs the reader app on the host activity thread against a local stub server and drives it as its
 * page would. The constructor copies the packaged assets into a temporary apk folder and points
 * the branding repository at the server. It then starts the app from the splash activity and keeps
 * the MainActivity that remains. Post sends a JSON message through the browser's JavaScript
 * interface and returns the one receive(...) script the app evaluates in answer. Tests use it for
 * logins, routes and the storefront, while other tests start a deep link, open media, change
 * locale or watch the Play billing stub. Dispose finishes the activity, stops the server and
 * deletes the temporary tree.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using RALROZA.AndroidReader;
using RALROZA.AndroidReader.Activities;
using RALROZA.AndroidReader.Src.Activities;
using RALROZA.Common;
using RALROZA.Controllers;
using RALROZA.Model.sqlitenet;
using RALROZA.Utility;
using Server;
using Xunit;

namespace RALROZA.Tests
{
    /// <summary>
    /// 001_Android on the host stand-in, started as stubs/Launcher starts it: the app's start, the
    /// page's bridge to the router, deep links and the Play purchase flow.
    /// </summary>
    [Collection("ReaderApplication")]
    public class AndroidTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "android-" + Guid.NewGuid());
        private readonly StubServer server;
        private readonly MainActivity main;

        public AndroidTests()
        {
            // Port 0 makes the system choose a free loopback port. The listener is stopped
            // straight away so that StubServer can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = StubServer.Start(port);

            // The installed package, with the branding repository's SiteUrl pointed at this server.
            string apk = Path.Combine(root, "apk");
            // Each file is copied from the test output folder into the same relative path under
            // the apk folder, creating any folders it needs.
            foreach (string file in new[] { "AndroidManifest.xml", "Assets/BrandingRepository.db", "Assets/YOUR_SERVICE_ACCOUNT_KEY.json", "Resources/layout/main_activity.xml" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(apk, file)));
                File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(apk, file));
            }
            // The update runs on the copy, so the asset under AppContext.BaseDirectory keeps its
            // shipped SiteUrl. With no WHERE clause, every AppBranding row gets the server's Url.
            using (var repository = SqliteKey.Open(Path.Combine(apk, "Assets", "BrandingRepository.db"), null))
            {
                repository.Execute("UPDATE AppBranding SET SiteUrl = ?", server.Url);
            }
            // Both folders are set before the application is created, so its start reads the
            // temporary package and writes its data under this test's root.
            ActivityThread.ApkDirectory = apk;
            ActivityThread.DataDirectory = Path.Combine(root, "data");

            ActivityThread.CreateApplication<AndroidReaderApplication>();
            ActivityThread.StartActivity(new Intent(Application.Context, typeof(SplashActivity)));
            // Instance is read only after the start has gone idle, by which time the splash
            // activity has handed over to MainActivity.
            ActivityThread.WaitForIdle();
            main = MainActivity.Instance;
        }

        public void Dispose()
        {
            ActivityThread.Finish(main);
            server.Dispose();
            // An IOException during cleanup is ignored so that a file still held open cannot fail
            // the test run.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time. Two folders up from its
        /// folder is the repository root, which test 136 uses to find the 001_Android build images.
        /// </summary>
        private static string RepositoryDir([CallerFilePath] string file = null) => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

        /// <summary>
        /// Posts the message as the page does and returns the answer the app hands to receive().
        /// </summary>
        private JObject Post(object message)
        {
            // The count is taken first so that only scripts evaluated by this call are read.
            // Single fails if the app answers with no script or with more than one.
            int before = main.MainBrowser.Evaluated.Count;
            main.MainBrowser.CallJavascriptInterface(WebAbstractionLayer.JavascriptInterfaceName, "Post", JObject.FromObject(message).ToString());
            string script = main.MainBrowser.Evaluated.Skip(before).Single();
            // The argument is cut out of "receive(" plus JSON plus ");". For example, a script of
            // length 17 becomes Substring(8, 17 - 10), which gives the 7 JSON characters.
            return JObject.Parse(script.Substring("receive(".Length, script.Length - "receive();".Length));
        }

        private Guid Login()
        {
            // Returns the session Guid that storefront calls must carry. The Success check makes a
            // failed login stop the test here.
            var reply = Post(new { url = "login/login", sequence = "1", data = new { Username = "reader@example.org", Password = "correct horse" } });
            Assert.Equal("Success", (string)reply["status"]);
            return (Guid)reply["data"]["Session"];
        }

        [Fact]
        public void StartShowsTheWebBundlePageInMainActivity()
        {
            // Only MainActivity is left running, so the splash activity has finished.
            Assert.Same(main, Assert.Single(ActivityThread.Activities));
            Assert.Same(main.MainBrowser, main.FindViewById<Android.Webkit.WebView>(Android.Resource.Id.webViewMain));
            Assert.Equal("https://build/index.html", Assert.Single(main.MainBrowser.Loaded));
            Assert.Contains("Native.Post(", main.MainBrowser.Page);
            Assert.Contains("initializationVariable", main.MainBrowser.Page);
            // The branding repository is placed in the external files folder during start.
            Assert.True(File.Exists(Path.Combine(main.GetExternalFilesDir(null).AbsolutePath, "BrandingRepository.db")));
        }

        [Fact]
        public void LoginPostedThroughTheBridgeIsAnsweredToThePage()
        {
            var reply = Post(new { url = "login/login", sequence = "7", data = new { Username = "reader@example.org", Password = "correct horse" } });

            // The reply echoes the request's sequence, which is how the page matches answers to
            // its posts.
            Assert.Equal("7", (string)reply["sequence"]);
            Assert.Equal("Success", (string)reply["status"]);
            Assert.NotEqual(Guid.Empty, (Guid)reply["data"]["Session"]);
        }

        [Fact]
        public void DeepLinkReachesTheRouterAndThePage()
        {
            var link = new Intent(Application.Context, typeof(GatewayActivity)) { Action = Intent.ActionView };

            // The link goes to GatewayActivity as a browsable VIEW intent, carrying hit=12 in its
            // query.
            ActivityThread.StartActivity(link.SetData(Android.Net.Uri.Parse("prolibro-obrefen://nav?hit=12")).AddCategory(Intent.CategoryBrowsable));
            ActivityThread.WaitForIdle();

            Assert.Equal("12", StaticRouteContext.PendingExternalLink.PayloadDict[ExternalLinkingSection.Hit]);
            Assert.Contains(main.MainBrowser.Evaluated, s => s.Contains("\"externalLink\""));
            // The gateway does not stay open after passing the link on; MainActivity is again the
            // only activity.
            Assert.Same(main, Assert.Single(ActivityThread.Activities));
        }

        [Fact]
        public void MediaHandlerOpensUrlDocumentAndDefaultImageInTheMediaView()
        {
            var media = ReaderApplication.Current.PlatformFactory.CreateNativeMediaHandler();

            media.OpenUrl("https://www.example.org/");
            Assert.Equal("https://www.example.org/", main.MediaBrowser.Loaded.Last());
            // Opening a URL also shows the media view's close button.
            Assert.Equal(ViewStates.Visible, main.FindViewById<Button>(Android.Resource.Id.btnBackWebClose).Visibility);

            Assert.True(media.OpenDoc("<p>Chapter</p>", "Chapter", ResourceType.HTML));
            Assert.Equal("<p>Chapter</p>", main.MediaBrowser.Page);

            // The default image for French is embedded in the page as a base64 data URI. It is
            // compared byte for byte with the file in the build folder.
            media.SetDefault(Languages.FR);
            var image = File.ReadAllBytes(Path.Combine(RepositoryDir(), "001_Android", "build", "Media_default_fr.png"));
            Assert.Contains("data:image/png;base64," + Convert.ToBase64String(image), main.MediaBrowser.Page);
        }

        [Fact]
        public void ConfigurationChangeToFrenchReadsTheFrenchStrings()
        {
            // The finally block restores English and re-applies the configuration, so later tests
            // in the shared collection see English strings. The assertion after it checks that the
            // restore worked.
            try
            {
                Java.Util.Locale.Default = new Java.Util.Locale("fr");
                ActivityThread.ChangeConfiguration(new Android.Content.Res.Configuration());

                Assert.Equal("fr", Localization.UserBookUploads.Culture.Name);
                Assert.Equal("Choisir une application.", Localization.MediaView.LABEL_CHOOSE_APP);
                Assert.Equal("Mot de passe", Localization.LoginView.LABEL_LOGIN_PASSWORD_PROMPT);
                Assert.Equal("Abandonner", Localization.Application.ALERT_DISCARD);
            }
            finally
            {
                Java.Util.Locale.Default = new Java.Util.Locale("en");
                ActivityThread.ChangeConfiguration(new Android.Content.Res.Configuration());
            }
            Assert.Equal("Choose App.", Localization.MediaView.LABEL_CHOOSE_APP);
        }

        [Fact]
        public void CreditPackPurchaseLeftUnpaidSendsNothingOnItsSocket()
        {
            var session = Login();
            // The session from Login is passed on every storefront call, and the stub server
            // offers two credit packs.
            Assert.Equal(2, Post(new { url = "storefront/getCreditPacks", sequence = "1", session, data = new { } })["data"]["CreditPacks"].Count());

            var reply = Post(new { url = "storefront/createCreditPurchaseIntent", sequence = "2", session, data = new { CreditPackId = "Coins-100" } });
            Assert.Equal("Success", (string)reply["status"]);
            string socketId = (string)reply["data"]["StorefrontSocketId"];

            // The Play purchase screen opens for the pack (after the manager's 1 s delay); the buyer leaves it unpaid.
            Assert.True(SpinWait.SpinUntil(() => BillingClient.LaunchedFlows.ToList().Any(f => f.ProductDetailsParamsList.Single().ProductDetails.ProductId == "coins-100"), 10000));
            // The product id in the launched flow is "coins-100", while the request asked for
            // "Coins-100".
            ActivityThread.WaitForIdle();

            var factory = (AndroidFactory)ReaderApplication.Current.PlatformFactory;
            // The socket stays registered under the lowercase product id while the purchase is
            // unfinished.
            Assert.True(factory.currentPurchaseSockets.ContainsKey("coins-100"));
            // No receive script carries the purchase socket's id as its sequence, so nothing has
            // been answered on that socket.
            Assert.DoesNotContain(main.MainBrowser.Evaluated.ToList(), s => s.Contains("\"sequence\":\"" + socketId));
        }
    }
}
