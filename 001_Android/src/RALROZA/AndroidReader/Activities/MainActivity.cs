/*
 * Hosts the reader UI: two stacked WebViews and a VideoView, driven by a ReaderApplication.
 * OnCreate initialises MAUI, inflates the layout and starts SQLite, then Initialize binds the
 * native controls, refreshes the bundled branding database in the external files directory when
 * its MD5 differs, builds the ReaderApplication over an AndroidFactory, loads the single-page app
 * and wires incoming external links. HandleControls picks which of the three views is on top. The
 * lifecycle overrides forward to StaticRouteContext whenever an application exists. SplashActivity
 * is the launcher that forwards here; AlwaysOnMediaController keeps video controls showing.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Core.Content;
using RALROZA.AndroidReader.Src;
using RALROZA.AndroidReader.Src.Utils;
using RALROZA.Common;
using RALROZA.Controllers;
using RALROZA.Controllers.DTO;
using RALROZA.Controllers.DTO.Library;
using RALROZA.Controllers.Utilities;
using RALROZA.Model;
using RALROZA.Utility.Enums;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Localization;
using Microsoft.Maui.ApplicationModel;
using Interfaces.Views;
using Resource = Android.Resource;

namespace RALROZA.AndroidReader.Activities
{
    /// <summary>
    /// Listing these configuration changes makes Android keep the activity through rotation and
    /// keyboard changes, so the WebViews keep their state. SplashActivity is the launcher instead
    /// of this activity.
    /// </summary>
    [Activity(ConfigurationChanges = (ConfigChanges.ScreenSize | ConfigChanges.Orientation | 
                                                ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard),
                        Label = "proLibro for Obrefen",
                        WindowSoftInputMode = (SoftInput.AdjustResize), Exported = true,
                        HardwareAccelerated = (true), MainLauncher = false)]
    public class MainActivity : Activity
    {        
       
        /// <summary>
        /// Set in Initialize only after the branding database step succeeds; until then it is null.
        /// </summary>
        public static MainActivity Instance { get; private set; }
        private readonly Android.Graphics.Color PassiveNavigationButton = Android.Graphics.Color.Argb(255, 90, 90, 90);
        private readonly Android.Graphics.Color ActiveNavigationButton = Android.Graphics.Color.Argb(255, 150, 150, 150);
        /// <summary>
        /// Wrappers around MainBrowser and MediaBrowser, recreated on each successful
        /// SetupNativeControls pass and handed to AndroidFactory.
        /// </summary>
        private WebAbstractionLayer webAbstractionMain;
        private WebAbstractionLayer webAbstractionMedia;
        public WebView MainBrowser;
        public WebView MediaBrowser;
        public VideoView MediaVideoViewer;
        public RelativeLayout RootLayout;
        public static string fileProvider = "com.prolibro.obrefen.fileProvider";

        /// <summary>
        /// Names the three stacked views HandleControls can bring to the front.
        /// </summary>
        public enum ViewMode
        {
            VIDEO, MAIN, WEB
        }

        RALROZA.Controllers.RouterServer debugServer;

        /// <summary>
        /// Passes the result to the Microsoft Identity client so an interactive sign-in started
        /// from this activity can complete.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Microsoft.Identity.Client.AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
        }

        /// <summary>
        /// The order matters. The MAUI platform must be initialised before its APIs are used,
        /// BuildLayout must set the content view before Initialize looks up views, and SQLite must
        /// be initialised before ReaderApplication opens the repository.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                this.ActionBar.Hide();

                // Initialize activity features
                Microsoft.Maui.ApplicationModel.Platform.Init(this, bundle);

                // Set globals
                AndroidReaderApplication.ParentWindow = this;

                // Handle framework design
                BuildLayout(bundle);

                // Setup web proxy - support for local development, for example
                if (WebRequest.DefaultWebProxy != null && WebRequest.DefaultWebProxy.Credentials == null)
                    WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;

                SQLitePCL.Batteries_V2.Init();

                Initialize();
            }
            catch (Exception e)
            {
                // Reports the failure first, then rethrows so startup still fails visibly.
                ReaderApplication.AttemptConnectFatalError(e, RALROZA.Utility.Enums.Platform.Android);
                throw;
            }
        }

        /// <summary>
        /// Acts only on Wi-Fi, reading the JVM proxy system properties. HTTP proxy settings take
        /// precedence over HTTPS ones. It keeps prompting until a credential check reports 0.
        /// </summary>
        public async void CheckProxy(ReaderApplication concreteReaderApp)
        {
            if (concreteReaderApp.Reachability.InternetConnectionStatus() == NetworkStatus.ReachableViaWiFi)
            {
                var properties = Java.Lang.JavaSystem.Properties;
                if (properties.GetProperty("http.proxyHost") != null && properties.GetProperty("http.proxyPort") != null)
                {
                    WebRequest.DefaultWebProxy = new WebProxy() { UseDefaultCredentials = false, Address = new Uri("http://" + properties.GetProperty("http.proxyHost") + ":" + properties.GetProperty("http.proxyPort")), BypassProxyOnLocal = false };

                    TaskCompletionSource<int> tcs;

                    // A new completion source is needed for each prompt, because each one can be
                    // completed only once. A result of 1 means the probe failed, so the dialog is
                    // shown again.
                    do
                    {
                        tcs = new TaskCompletionSource<int>();
                        GetWebProxyCredentials(tcs);
                    } while (await tcs.Task != 0);
                }
                else if (properties.GetProperty("https.proxyHost") != null && properties.GetProperty("https.proxyPort") != null)
                {
                    // Same as the HTTP branch, with the https.* properties and an https URI.
                    WebRequest.DefaultWebProxy = new WebProxy() { UseDefaultCredentials = false, Address = new Uri("https://" + properties.GetProperty("https.proxyHost") + ":" + properties.GetProperty("https.proxyPort")), BypassProxyOnLocal = false };

                    TaskCompletionSource<int> tcs;

                    do
                    {
                        tcs = new TaskCompletionSource<int>();
                        GetWebProxyCredentials(tcs);
                    } while (await tcs.Task != 0);
                }
            }
        }

        /// <summary>
        /// Special credentialling case for local development
        /// </summary>
        private void GetWebProxyCredentials(TaskCompletionSource<int> tcs)
        {
            // Builds a non-cancelable username and password dialog. OK applies the credentials to
            // the default proxy and probes a fixed external page. The completion source gets 0
            // when the probe succeeds and 1 when it fails. Cancel never completes it.
            string username = string.Empty;
            string password = string.Empty;

            var alertDialogBuilder = new Android.App.AlertDialog.Builder(this);
            alertDialogBuilder.SetTitle("Web Proxy");

            // Username and password input
            var etUsername = new EditText(this);
            etUsername.SetSingleLine(true);
            etUsername.InputType = Android.Text.InputTypes.ClassText;
            etUsername.Hint = LoginView.LABEL_LOGIN_PROXY_USERNAME_PROMPT;
            etUsername.LetterSpacing = .25f;
            var etPassword = new EditText(this);
            etPassword.SetSingleLine(true);
            etPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            etPassword.TransformationMethod = Android.Text.Method.PasswordTransformationMethod.Instance;
            etPassword.Hint = LoginView.LABEL_LOGIN_PASSWORD_PROMPT;
            etPassword.LetterSpacing = .10f;

            var layout = new LinearLayout(this);
            layout.Orientation = Orientation.Vertical;
            layout.AddView(etUsername);
            layout.AddView(etPassword);
            alertDialogBuilder.SetView(layout);

            // OK
            alertDialogBuilder.SetPositiveButton("Ok",
                delegate (object see, DialogClickEventArgs ess)
                {
                    username = etUsername.Text;
                    password = etPassword.Text;
                    // The credentials are set globally, so every request that uses the default
                    // proxy picks them up.
                    WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(username, password);
                    using (var client = new System.Net.Http.HttpClient())
                    {
                        try
                        {
                            // .Result blocks the click handler until the probe ends. Any
                            // exception, such as a rejected proxy login, falls through to the
                            // result of 1.
                            var result = client.GetStringAsync("http://www.google.com").Result;
                            tcs.SetResult(0);
                            return;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    tcs.SetResult(1);
                });
            // Cancel
            alertDialogBuilder.SetNegativeButton("Cancel",
                delegate (object see, DialogClickEventArgs ess)
                {
                    // Closes this activity and those below it in the task. The completion source
                    // is left incomplete, so CheckProxy's loop never resumes.
                    this.FinishAffinity();
                    return;
                });

            // Dialog creation and display must happen on the UI thread, because the caller may be
            // on another thread.
            this.RunOnUiThread(() =>
            {
                var alertDialog = alertDialogBuilder.Create();
                // Non-cancelable, so only the two buttons can dismiss it.
                alertDialog.SetCancelable(false);
                alertDialog.Show();
            });
        }

        /********* main_activity.axml **********/
        private void Initialize()
        {
            // Must run first: it creates webAbstractionMain and webAbstractionMedia, which
            // AndroidFactory receives below.
            SetupNativeControls();

            var externalFilesDir = this.ApplicationContext?.GetExternalFilesDir(null);

            // GetExternalFilesDir returns null when shared storage is unavailable. Startup stops
            // here rather than run without a storage root.
            if (externalFilesDir is null)
            {
                throw new Exception("GetExternalFilesDir not found. GetExternalFilesDir() returned null");
            }

            var pathToRepository = Path.Combine(externalFilesDir.AbsolutePath, "BrandingRepository.db");

            // Compare hashes and copy file
            try
            {
                // When no copy exists yet, oldFileHash stays empty, so it can never match the
                // asset's hash and the copy happens.
                byte[] oldFileHash = new byte[0];
                byte[] newFileHash = new byte[0];

                using (var md5 = System.Security.Cryptography.MD5.Create())
                {
                    if (File.Exists(pathToRepository))
                    {
                        using (var fileStream = File.OpenRead(pathToRepository))
                        {
                            oldFileHash = md5.ComputeHash(fileStream);
                        }
                    }

                    using (var fileStream = this.Assets.Open("BrandingRepository.db"))
                    {
                        newFileHash = md5.ComputeHash(fileStream);
                    }
                }

                // The copy is skipped only when a file exists and its MD5 equals the asset's. A
                // first install, or an app update that ships a changed asset, overwrites the file.
                if (File.Exists(pathToRepository) && oldFileHash.SequenceEqual(newFileHash))
                {
                    // Fine
                }
                else
                {
                    // New file or new version - Copy
                    using (Stream input = this.Assets.Open("BrandingRepository.db"))
                    {
                        // File.Create truncates any existing database before the asset is written.
                        using (Stream output = System.IO.File.Create(pathToRepository))
                        {
                            // Streams the asset in 8 KB chunks, writing only the bytes read on
                            // each pass, so a short final read is not padded.
                            var buffer = new byte[8192];
                            int bytesRead;
                            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                output.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any hash or copy failure is rethrown with context and aborts Initialize.
                throw new Exception("Error occurred in branding repository initialization", e);
            }

            // Desired capabilities
            string deviceType = "obrefen";
            string appVersion = "4.0.11";
            string versionCode = "5410";
            string repo = "prolibroObrefen";
            // With deviceType "obrefen" this is false. It only becomes true when deviceType is
            // exactly "prolibro".
            bool isProlibroBranding = deviceType == "prolibro";

            Instance = this;

            // Ensure directory exists for CogniLore cache
            var cacheRoot = Path.Combine(externalFilesDir.AbsolutePath, "CogniLore", repo);
            // CreateDirectory does nothing when the folder already exists, so repeated launches
            // are safe to run here.
            Directory.CreateDirectory(cacheRoot);

            // Screen dimensions
            var metrics = this.Resources?.DisplayMetrics;
            // Only checks for null; the screen size locals are not read afterwards. The
            // constructor below reads metrics again.
            if (metrics is { })
            {
                var screenHeight = metrics.HeightPixels;
                var screenWidth = metrics.WidthPixels;
            }

            // Reader context
            ReaderApplication concreteReaderApp = new ReaderApplication(RALROZA.Utility.Enums.Platform.Android, new AndroidFactory(webAbstractionMain, webAbstractionMedia, 
                MediaVideoViewer, this),
                pathToRepository,
                cacheRoot,
                deviceType,
                appVersion,
                versionCode,
                metrics.HeightPixels,
                metrics.WidthPixels, isProlibroBranding); 

            if (concreteReaderApp is null)
                throw new Exception("concreteReaderApp was null. Launch failed.");

            if (webAbstractionMain is null)
                throw new Exception("webAbstractionMain was null. Launch failed.");

            // Hands the application's book-open data to the main web layer before the page is
            // loaded.
            webAbstractionMain.SetBookOpens(concreteReaderApp.GetBookOpens());

            UISynchronizer.Initialize();

            // The configuration is created before Launch, which may depend on it.
            concreteReaderApp.CommonFactory.CreateConfiguration(null);
            concreteReaderApp.Launch();

            // App is loaded in a minimalist html page created at compile time in the wwwroot folder with an index.html reference for SPA
            // loader
            webAbstractionMain.SetViewingFromResource("https://build/index.html");

            // Puts the main browser above the media views, which start in the same layout.
            this.MainBrowser?.BringToFront();

            // Runs after Launch because handling a pending link goes through
            // ReaderApplication.Current.Router.
            SetupExternalLinking();
        }

        /// <summary>
        /// Each call counts one attempt. On failure it sleeps 500 ms and recurses, so attempts 1 to
        /// 9 retry and attempt 10 throws. In the worst case the calling thread blocks for about 4.5
        /// s. Views are looked up only while still null, so views found earlier are kept across
        /// retries.
        /// </summary>
        public void SetupNativeControls(int tryCount = 0)
        {
            tryCount++;
            try
            {
                // Main
                if (MainBrowser == null)
                    MainBrowser = this.FindViewById<WebView>(Resource.Id.webViewMain);

                if (MediaBrowser == null)
                    MediaBrowser = this.FindViewById<WebView>(Resource.Id.webViewMedia);

                if (MediaVideoViewer == null)
                    MediaVideoViewer = this.FindViewById<VideoView>(Resource.Id.videoViewMedia);

                // If a lookup returned null, this throws NullReferenceException, which is what
                // sends control into the retry path.
                this.MainBrowser.SetLayerType(LayerType.Hardware, null);
                this.MediaBrowser.SetLayerType(LayerType.Hardware, null);

                // New wrappers are created on every successful pass, replacing any from earlier
                // calls.
                webAbstractionMain = new WebAbstractionLayer(this.MainBrowser);
                webAbstractionMedia = new WebAbstractionLayer(this.MediaBrowser);

                // Anchored to the video view, so the controls are laid out against it.
                var mc = new AlwaysOnMediaController(this);
                mc.SetAnchorView(this.MediaVideoViewer);
                this.MediaVideoViewer.SetMediaController(mc);
            }
            catch (Exception)
            {
                // Sometimes, the main activity loads up before the app activity is loaded up
                // This looks like a potential concurrency problem. A race condition between this activity 
                // and app activity. As a workaround, if the assets can't be assigned then it will be 
                // attempted to instantiate the app activity which will properly initialize the IHG activity before it
                // reloads to try to assign the assets again. After a certain number of failed attempts an exception is 
                // thrown to ensure the code doesn't hang.
                try
                {
                    var layoutService = (LayoutInflater)Android.App.Application.Context.GetSystemService(Context.LayoutInflaterService);
                    layoutService.Inflate(Resource.Layout.main_activity, null);
                }
                catch (Exception)
                {
                }
                if (tryCount < 10)
                {
                    Thread.Sleep(500);
                    SetupNativeControls(tryCount);
                }
                else
                {
                    // These lookups are only used to say in the exception message which views
                    // could not be found.
                    var mainBrowser = this.FindViewById<WebView>(Resource.Id.webViewMain);
                    var mediaBrowser = this.FindViewById<WebView>(Resource.Id.webViewMedia);
                    var mediaView = this.FindViewById<VideoView>(Resource.Id.videoViewMedia);

                    throw new Exception($"Failed to initialize native controls. MainBrowser {(mainBrowser == null ? "was null" : "not null")}, MediaBrowser {(mediaBrowser == null ? "was null" : "not null")}, VideoView {(mediaView == null ? "was null" : "not null")}.");
                }
            }
        }

        /// <summary>
        /// Subscribes for links that arrive while running, then handles one that arrived before
        /// this ran, such as a cold start through GatewayActivity. The third argument is true for
        /// that start-up link and false for later ones.
        /// </summary>
        private void SetupExternalLinking()
        {
            try
            {
                // UrlReceived is a static field, so a handler added here stays attached beyond
                // this activity instance.
                LinkConnector.UrlReceived += (s, url) =>
                {
                    // Invoke the execution
                    SetExternal(url);
                };

                // Determine if an external link was provided at app start
                if (!string.IsNullOrEmpty(LinkConnector.LastUrlReceived))
                {
                    // Invoke the execution
                    ReaderApplication.Current.Router.ExecuteExternalLink(LinkConnector.LastUrlReceived, new StaticRouteContext(), true);
                }


            }
            catch (Exception e)
            {
                // Checks the log service first so an error during early startup does not throw a
                // second time.
                if (Interfaces.Service.Log != null)
                    Interfaces.Service.Log.Error("Error occurred in external linking execution", e);
            }
        }

        /// <summary>
        /// Errors are logged and not rethrown, so whoever raised LinkConnector.UrlReceived is not
        /// interrupted.
        /// </summary>
        internal void SetExternal(string url)
        {
            try
            {
                ReaderApplication.Current.Router.ExecuteExternalLink(url, new StaticRouteContext(),false);

            }
            catch (Exception e)
            {
                Interfaces.Service.Log.Error("Error occurred in external linking setting", e);
            }
        }

        /// <summary>
        /// Both branches show the main view and base is never called, so Back always returns to the
        /// main browser and never closes the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            if (this.MediaBrowser.TranslationZ > 0 || this.MediaVideoViewer.TranslationZ > 0)
                HandleControls(ViewMode.MAIN);
            else
                HandleControls(ViewMode.MAIN);
        }

        /// <summary>
        /// The chosen view gets TranslationZ 1 and becomes visible; the other two get 0 and become
        /// invisible. Any other value leaves all three unchanged.
        /// </summary>
        public void HandleControls(ViewMode view)
        {
            switch (view)
            {
                case ViewMode.MAIN:
                    this.MainBrowser.TranslationZ = 1;
                    this.MediaVideoViewer.TranslationZ = 0;
                    this.MediaBrowser.TranslationZ = 0;
                    this.MainBrowser.Visibility = ViewStates.Visible;
                    this.MediaVideoViewer.Visibility = ViewStates.Invisible;
                    this.MediaBrowser.Visibility = ViewStates.Invisible;
                    break;
                case ViewMode.VIDEO:
                    this.MainBrowser.TranslationZ = 0;
                    this.MediaVideoViewer.TranslationZ = 1;
                    this.MediaBrowser.TranslationZ = 0;
                    this.MainBrowser.Visibility = ViewStates.Invisible;
                    this.MediaVideoViewer.Visibility = ViewStates.Visible;
                    this.MediaBrowser.Visibility = ViewStates.Invisible;
                    break;
                case ViewMode.WEB:
                    this.MainBrowser.TranslationZ = 0;
                    this.MediaVideoViewer.TranslationZ = 0;
                    this.MediaBrowser.TranslationZ = 1;
                    this.MainBrowser.Visibility = ViewStates.Invisible;
                    this.MediaVideoViewer.Visibility = ViewStates.Invisible;
                    this.MediaBrowser.Visibility = ViewStates.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shuts down the route context and stops the debug server when one exists. base.OnDestroy
        /// is reached even if that cleanup throws, because Android requires the base lifecycle
        /// call.
        /// </summary>
        protected override void OnDestroy()
        {
            try
            {
                if (ReaderApplication.Current != null)
                    StaticRouteContext.Shutdown(true);

                debugServer?.Stop();

                base.OnDestroy();
            }
            catch (Exception )
            {
                base.OnDestroy();
            }
        }

        /// <summary>
        /// Saves locations before pausing. The catch still calls base, since skipping the base call
        /// makes Android throw.
        /// </summary>
        protected override void OnPause()
        {
            try
            {
                if (ReaderApplication.Current != null)
                    StaticRouteContext.SaveLocations();

                base.OnPause();
            }
            catch (Exception )
            {
                base.OnPause();
            }
        }

        /// <summary>
        /// Records activities when stopping. As with the other lifecycle hooks, failures are
        /// swallowed and base is still called.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                if (ReaderApplication.Current != null)
                    StaticRouteContext.RecordActivities();

                base.OnStop();
            }
            catch (Exception)
            {
                base.OnStop();
            }
        }

        /// <summary>
        /// Resumes activities on return. base.OnResume runs on both paths.
        /// </summary>
        protected override void OnResume()
        {
            try
            {
                if (ReaderApplication.Current != null)
                    StaticRouteContext.ResumeActivities();

                base.OnResume();
            }
            catch (Exception)
            {
                base.OnResume();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Below API 21 nothing is set and the view fields stay null, so SetupNativeControls later
        /// exhausts its retries and throws.
        /// </summary>
        internal void BuildLayout(Bundle bundle)
        {
            // Requires API level 21 or newer
            if (OperatingSystem.IsAndroidVersionAtLeast(21))
            {
                // Sets the layout first so the FindViewById calls below resolve against it.
                SetContentView(Resource.Layout.main_activity);

                this.LayoutInflater.Inflate(Resource.Layout.main_activity, null);
                MainBrowser = this.FindViewById<WebView>(Resource.Id.webViewMain);
                MediaBrowser = this.FindViewById<WebView>(Resource.Id.webViewMedia);
                MediaVideoViewer = this.FindViewById<VideoView>(Resource.Id.videoViewMedia);
                RootLayout = this.FindViewById<RelativeLayout>(Resource.Id.mainLayoutRoot);
            }
        }
    } //end class definition for MainActivity

    /// <summary>
    /// A MediaController that stays on screen: it always reports focus, and Show ignores the
    /// requested timeout.
    /// </summary>
    internal class AlwaysOnMediaController : MediaController
    {
        public override bool IsFocused => true;

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java instance of this class.
        /// </summary>
        protected AlwaysOnMediaController(nint javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public AlwaysOnMediaController(Context context)
            : base(context)
        {
            // Lets the controller take focus, including in touch mode.
            this.Focusable = true;
            this.FocusableInTouchMode = true;
        }

        public AlwaysOnMediaController(Context context, Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public AlwaysOnMediaController(Context context, bool useFastForward)
            : base(context, useFastForward)
        {
        }

        /// <summary>
        /// A timeout of 0 makes MediaController stay visible until it is hidden explicitly.
        /// </summary>
        public override void Show(int timeout)
        {
            base.Show(0);
        }
    }

    /// <summary>
    /// Launcher activity: it starts MainActivity and finishes at once, so it is not left in the
    /// back stack.
    /// </summary>
    [Activity(Label = "proLibro for Obrefen", MainLauncher = true, Exported=true)]
    public class SplashActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.ActionBar.Hide();

            StartActivity(typeof(MainActivity));
            Finish();
        }

        /// <summary>
        /// Forwards to the Microsoft Identity client, the same way MainActivity does.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Microsoft.Identity.Client.AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
        }

    }
} //end namespace definition
