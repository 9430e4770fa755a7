/*
 * Supplies the Android side of the reader. An Application subclass tracks orientation and language
 * and records unhandled exceptions. A small class keeps a random identifier in secure storage, and
 * a file manager builds paths under one root. AndroidFactory is built with the web layers, video
 * view and activity, and it passes them to each handler it creates: file managers, purchase
 * managers, socket connectors, media handlers, and shutdown and SSO handlers. NativeMediaHandler
 * shows HTML, documents and video, and installs a web client that sends tapped links to an
 * external viewer, a progress reporter with a shared payload, or back into the same view. State is
 * shared through the static ParentWindow, MainActivity.Instance and the factory's purchase-socket
 * map.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Media;
using Android.OS;
using RALROZA.Controllers.Utilities;
using Localization;
using Android.Widget;
using Android.Webkit;
using Android.Content;
using AndroidX.Core.Content;
using RALROZA.Presenters.Default;
using Android.Security;
using Android.Runtime;
using RALROZA.Controllers;
using Presenter;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RALROZA.Controllers.Interfaces;
using Android.App;
using System.Security.Cryptography;
using Plugin.SecureStorage;
using Interfaces.Views;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Interfaces;
using RALROZA.Views.Interfaces;
using RALROZA.Model.sqlitenet.ComPipeline;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.Content;
using RALROZA.AndroidReader.Activities;
using RALROZA.Utility;
using RALROZA.WebInterpreter;
using System.IO;
using System.Linq;
using RALROZA.Model.Interfaces.ComPipeline;
using Android;
using Java.Security.Spec;
using RALROZA.AndroidReader;
using Android.Views;
using Android.Util;
using AndroidX.Core.App;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Service = RALROZA.Interfaces.Service;

namespace RALROZA.AndroidReader
{
    /// <summary>
    /// Application.
    /// </summary>
    [Android.App.Application(Debuggable = false)]
    public class AndroidReaderApplication : Android.App.Application
    {
        /// <summary>
        /// Static, and set to the application instance both in the constructor and in OnCreate, so
        /// other code can reach the application without holding a reference to it.
        /// </summary>
        public static object ParentWindow { get; set; }
        /// <summary>
        /// Checks portrait mode.
        /// </summary>
        public bool IsPortrait;
        public bool IsLandscapeBased { get; set; }

        /// <summary>
        /// Creation.
        /// </summary>
        /// <param name="handle">Handle.</param>
        /// <param name="transfer">Transfer.</param>
        public AndroidReaderApplication(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            // Assigned here as well as in OnCreate, so ParentWindow is filled as soon as the
            // runtime builds the managed peer, before OnCreate runs.
            ParentWindow = this;
        }

        /// <summary>
        /// On Create.
        /// </summary>
        public override void OnCreate()
        {
            // Add callback for when exception is thrown
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;

            // The exception handler is attached before base.OnCreate, so failures during the rest
            // of startup already reach it.
            base.OnCreate();
            
            // Any orientation other than Landscape counts as portrait, including undefined or
            // square. OnConfigurationChanged recomputes it with the same test.
            this.IsPortrait = this.Resources.Configuration.Orientation != Android.Content.Res.Orientation.Landscape;

            AndroidReaderApplication.ParentWindow = this;

            }

        /// <summary>
        /// Only English and French are selected. A device language starting with "fr" picks French,
        /// and any other language falls back to English. The chosen culture is set as the UI
        /// culture and passed to the shared resource manager so that localized strings follow it.
        /// </summary>
        private void SetLanguage()
        {
            var localeName = "en";
            if (Java.Util.Locale.Default.Language.StartsWith("fr"))
            {
                localeName = "fr";
            }
            CultureInfo ci = new CultureInfo(localeName);
            // Only the calling thread's UI culture changes; other threads keep theirs.
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            Utility.ResourceManager.Instance.ChangeLocale(ci);
        }
        /// <summary>
        /// Threw an exception.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, Android.Runtime.RaiseThrowableEventArgs e)
        {
            // An exception that another subscriber already marked as handled is left alone, and
            // nothing is logged for it.
            if (e.Handled)
                return;
            else
            {
                // The first record goes to the Android log, which does not depend on the
                // application's own logger.
                Android.Util.Log.Wtf("proLibroAndroid", string.Format("Fatal error : [{0}]{1}{2}", e.Exception.Message, System.Environment.NewLine, e.Exception.StackTrace));
                try
                {
                    // If logging through Service.Log throws for any reason, including a null
                    // logger, the report falls back to a text file.
                    Service.Log.FatalFormat("Fatal error: {0}", e.Exception);
                }
                catch (Exception)
                {
                    try
                    {
                        // The crash file sits in the app's external files directory and is opened
                        // in append mode. Each crash therefore adds the exception and a device,
                        // manufacturer, model and Android release line after the earlier entries.
                        var path = Path.Combine(this.ApplicationContext.GetExternalFilesDir(null).AbsolutePath, "proLibro-crashreport.txt");
                        using (StreamWriter writer = new StreamWriter(path, true))
                        {
                            writer.WriteLine(string.Format("Fatal Error: {0}\n", e.Exception));
                            writer.Flush();
                            writer.WriteLine(Android.OS.Build.Device + ", " + Android.OS.Build.Manufacturer + ", " + Android.OS.Build.Model + ", Android " + Android.OS.Build.VERSION.Release);
                            writer.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Last resort: if the file cannot be written either, the write error and
                        // the original exception go to the console. The handler never rethrows.
                        Console.WriteLine("Error {0} while writing crash report: {1}", ex.ToString(), e.Exception);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing the handler from the static runtime event drops the runtime's reference to
            // this instance, so a disposed application no longer receives exceptions.
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;

            base.Dispose(disposing);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // Orientation is refreshed on each configuration change. Language is applied again
            // here because a locale change also arrives through this callback.
            this.IsPortrait = newConfig.Orientation != Android.Content.Res.Orientation.Landscape;
            SetLanguage();
        }
    }

	/// <summary>
	/// Produces a per-install identifier. On the first request it hashes a new GUID mixed with the
	/// current UTC time and stores the hex result in secure storage under "key_policy". Later calls
	/// return that stored value, so it stays the same while the storage keeps it.
	/// </summary>
	public class CK : ICK
	{
        public byte[] Entropy { get; set; }

        public CK() { }

        public string GetPlatformString(string path="")
        {
            // Waits on the task's Result. GetStringAsync contains no await, so it runs to
            // completion on the calling thread before this returns.
            return GetStringAsync().Result;
        }

        private async Task<string> GetStringAsync()
        {
            try
            {
                // A value is generated only when the key is absent, which keeps it stable across
                // calls.
                if (CrossSecureStorage.Current.GetValue("key_policy") == null)
                {
                    var now = DateTime.UtcNow;
                    using (var md5Hash = MD5.Create())
                    {
                        // The new GUID supplies the randomness, while the ticks, weekday and long
                        // date only vary the input. The MD5 digest turns the text into a
                        // fixed-length string.
                        var hash = GetHash(md5Hash, Guid.NewGuid().ToString() + now.Ticks.ToString() + now.DayOfWeek.ToString() + now.ToLongDateString());
                        CrossSecureStorage.Current.SetValue("key_policy", hash);
                    }
                }
                return CrossSecureStorage.Current.GetValue("key_policy");
            }
            catch (Exception)
            {
                // Any storage or hashing failure yields null instead of an exception, so callers
                // of GetPlatformString must accept a null identifier.
                return null;
            }
        }

        /// <summary>
        /// Writes each of the 16 MD5 bytes as two lowercase hex digits, giving 32 characters. For
        /// example, byte 10 becomes "0a" and byte 255 becomes "ff".
        /// </summary>
        private string GetHash(MD5 md5Hash, string input)
        {
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
    }

    /// <summary>
    /// File manager.
    /// </summary>
    public class FileManager : IFileManager
    {
        /// <summary>
        /// The root path.
        /// </summary>
        private readonly string _rootPath;

        /// <summary>
        /// The I e b key.
        /// </summary>
        private readonly string _IebKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileManager"/> class.
        /// </summary>
        /// <param name="rootPath">Root path.</param>
        /// <param name="IebKey">I e b key.</param>
        public FileManager(string rootPath, string IebKey)
        {
            // Every path this manager builds or checks is combined onto this root.
            _rootPath = rootPath;
            _IebKey = IebKey;
        }

        /// <summary>
        /// Confirms the path.
        /// </summary>
        /// <returns>The path.</returns>
        /// <param name="parts">Parts.</param>
        public bool ConfirmPath(params string[] parts)
        {
            // Null or empty parts return false instead of testing the bare root.
            if (parts == null || parts.Count() == 0) return false;
            // Path.Combine discards everything before a rooted part, so an absolute part replaces
            // the root in the tested path.
            var testPath = System.IO.Path.Combine(_rootPath, System.IO.Path.Combine(parts));
            // Only files count; a directory at that path gives false.
            return System.IO.File.Exists(testPath);
        }

        /// <summary>
        /// The destination comes from CreatePath, so missing directories are created first. The
        /// copy then overwrites any existing file, and the destination path is returned.
        /// </summary>
        public string CopyToPath(string originalPath, params string[] parts) {
            var path = CreatePath(parts);
            System.IO.File.Copy(originalPath, path, true);
            return path;
        }

        /// <summary>
        /// Creates the path.
        /// </summary>
        /// <returns>The path.</returns>
        /// <param name="parts">Parts.</param>
        public string CreatePath(params string[] parts)
        {
            // With no parts, the root itself is returned and nothing is created.
            if (parts == null || parts.Count() == 0) return _rootPath;
            var testPath = _rootPath;

            // Every part except the last is treated as a directory and created if missing; the
            // last part is a file name that is only appended. Example: parts ("books", "a",
            // "c.db") under root R create R/books and R/books/a, and the method returns
            // R/books/a/c.db.
            foreach (var part in parts.Take(parts.Count() - 1))
            {
                testPath = System.IO.Path.Combine(testPath, part);
                if (!System.IO.Directory.Exists(testPath))
                    System.IO.Directory.CreateDirectory(testPath);
            }

            return System.IO.Path.Combine(testPath, parts.Last<string>());
        }

        /// <summary>
        /// Gets  the content storage.
        /// </summary>
        /// <returns>The content storage.</returns>
        /// <param name="parts">Parts.</param>
        public IComPipeLine NewContentStorage(string newKey, params string[] parts)
        {
            // Null or empty parts give null rather than a pipeline opened at the root path.
            if (parts == null || !parts.Any()) return null;
            var path = CreatePath(parts);
            // CreatePath has already made the parent directories. The pipeline is then opened at
            // that file path with the given key and the shared logger.
            return ComPipeline.MakeComPipeline(path, newKey, Service.Log);
        }

        /// <summary>
        /// Gets  the content storage.
        /// </summary>
        /// <returns>The content storage.</returns>
        /// <param name="pathToFile">Path to file.</param>
        public IComPipeLine NewContentStorage(string newKey, string pathToFile)
        {
            // Unlike the parts overload, this uses the path exactly as given and creates no
            // directories.
            return ComPipeline.MakeComPipeline(pathToFile, newKey, Service.Log);
        }
    }

    /// <summary>
    /// Android factory.
    /// </summary>
    public class AndroidFactory : RALROZA.Controllers.Interfaces.IPlatformFactory
    {
        /// <summary>
        /// The web view.
        /// </summary>
        WebAbstractionLayer WebView;

        /// <summary>
        /// The media web view.
        /// </summary>
        WebAbstractionLayer MediaWebView;

        /// <summary>
        /// The media video.
        /// </summary>
        VideoView MediaVideo;
        /// <summary>
        /// The activity handed to every purchase manager this factory creates.
        /// </summary>
        Activity Activity;

        /// <summary>
        /// Public and passed by reference to the purchase listener, so the listener and any code
        /// holding this factory see one shared map.
        /// </summary>
        public Dictionary<string, ISocket> currentPurchaseSockets;
        /// <summary>
        /// Created in the constructor; it stays null if creating the listener threw.
        /// </summary>
        public PurchaseUpdateListener iapPurchaseListener;

        /// <summary>
        /// Initializes a new instance of the <see cref="AndroidFactory"/> class.
        /// </summary>
        /// <param name="webAbstractionLayer">Web abstraction layer.</param>
        /// <param name="mediaWebAbstractionLayer">Media web abstraction layer.</param>
        /// <param name="vidMedia">Vid media.</param>
        public AndroidFactory(WebAbstractionLayer webAbstractionLayer, WebAbstractionLayer mediaWebAbstractionLayer, VideoView vidMedia, Activity activity)
        {
            // These views are kept so that every media handler and socket connector made later
            // shares the same web layers and video view.
            WebView = webAbstractionLayer;
            MediaWebView = mediaWebAbstractionLayer;
            MediaVideo = vidMedia;
            Activity = activity;
            currentPurchaseSockets = new Dictionary<string, ISocket>();
            // The field is always null in a fresh instance, so each construction tries to create a
            // listener. A failure is logged only when a logger exists, and is not rethrown.
            if (iapPurchaseListener == null)
            {
                try
                {
                    iapPurchaseListener = new PurchaseUpdateListener();
                }
                catch (Exception e)
                {
                    Service.Log?.Error("Error adding purchase update listener: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Creates the file manager.
        /// </summary>
        /// <returns>The file manager.</returns>
        public IFileManager CreateFileManager(string rootPath)
        {
            // The second FileManager argument is passed as an empty string.
            return new FileManager(rootPath, "");
        }

        /// <summary>
        /// Creates the native purchase handler.
        /// </summary>
        /// <returns>The native purchase handler.</returns>
        public INativePurchaseHandler CreateNativePurchaseHandler(PurchasePresenter presenter, StorefrontPresenter storefrontPresenter, Guid defaultPublisher, string cultureCode, string storeRoot, ISyncManager syncManager)
        {
            // Each call builds a new manager bound to this factory and activity, then
            // reinitializes the single shared listener with it and the socket map. The most
            // recently created manager is the one wired to the listener.
            var manager = new AndroidPurchaseManager(presenter, storefrontPresenter, defaultPublisher, cultureCode, storeRoot, Marketplace.Google, this, Activity);
            iapPurchaseListener.Initialize(manager, currentPurchaseSockets, Service.Log);
            return manager;
        }

        public ISocketConnector CreateSocketConnector() {
            // The connector works through the main web layer and uses the serializer of the
            // current reader application's router.
            return new WALSocketConnector(WebView, ReaderApplication.Current.Router.Serializer);
        }

        public ICK CreateCK() {
            return new CK();
        }

        public INativeMediaHandler CreateNativeMediaHandler()
        {
            // Built without routing settings, so its web client skips the external-link and
            // pattern branches. NAV and RES links are consumed with no report, and only PDF links
            // and plain navigation take effect.
            return new NativeMediaHandler(MediaWebView, WebView, MediaVideo);
        }

        public INativePrintHandler CreateNativePrintHandler()
        {
            // This platform offers no print handler; callers receive null.
            return null;
        }

        public IShutdownHandler CreateShutdownHandler(string dataRedirectUrl)
        {
            // The redirect URL becomes the address opened when ExecuteShutdown runs.
            return new NativeShutdownHandler(dataRedirectUrl);
        }

        public INativeSsoHandler CreateNativeSsoHandler(string microsoftClientId)
        {
            return new NativeSsoHandler { ClientId = microsoftClientId };
        }

        public INativeOptionsHandler CreateNativeOptionsHandler() {
            // Options handlers and the file selector are not offered here; calling either throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public string TriggerNativeFileSelector(string title, string defaultExtension, string filter)
        {
            throw new NotSupportedException();
        }

        public INativeMediaHandler CreateNativeMediaHandler(IProgress<ExternalLinkingPayload> externalLinkProg, ExternalLinkingPayload flatPayload, string prefixUrl, Regex vuforia, Regex extLink)
        {
            // Same views as the plain overload, plus the reporter, payload, prefix and patterns
            // that enable full link routing in OverriddenWebClient.
            return new NativeMediaHandler(MediaWebView, WebView, MediaVideo, externalLinkProg, flatPayload, prefixUrl, vuforia, extLink);
        }
    }

    /// <summary>
    /// Shows content in the media web view or the video view, and through its nested web client
    /// decides where links tapped inside that content lead.
    /// </summary>
    public class NativeMediaHandler : RALROZA.Views.Interfaces.INativeMediaHandler
    {
        /// <summary>
        /// The web media.
        /// </summary>
        private readonly IWebAbstractionLayer webMedia;

        /// <summary>
        /// The web main.
        /// </summary>
        private readonly IWebAbstractionLayer webMain;

        /// <summary>
        /// The media video.
        /// </summary>
        private VideoView mediaVideo;

        /// <summary>
        /// Receives parsed external links and NAV payloads from the web client.
        /// </summary>
        IProgress<ExternalLinkingPayload> externalLinkProg;
        /// <summary>
        /// A single mutable payload: NAV links write into its dictionary, and the same instance is
        /// reported each time.
        /// </summary>
        ExternalLinkingPayload flatPayload;

        NativeMediaHandler parentHandler;
        /// <summary>
        /// A URL starting with this prefix is treated as an external link.
        /// </summary>
        string prefixUrl;
        Regex vuforia;
        Regex extLink;

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeMediaHandler"/> class.
        /// </summary>
        /// <param name="mediaPanel">Media panel.</param>
        /// <param name="mainPanel">Main panel.</param>
        /// <param name="medVideo">Med video.</param>
        public NativeMediaHandler(IWebAbstractionLayer mediaPanel, IWebAbstractionLayer mainPanel, VideoView medVideo, IProgress<ExternalLinkingPayload> externalLinkProg=null, ExternalLinkingPayload flatPayload=null, string prefixUrl=null, Regex vuforia=null, Regex extLink=null)
        {
            this.webMedia = mediaPanel;
            this.webMain = mainPanel;
            this.mediaVideo = medVideo;
            this.externalLinkProg = externalLinkProg;
            this.flatPayload = flatPayload;
            this.prefixUrl = prefixUrl;
            this.vuforia = vuforia;
            this.extLink = extLink;
        }
        
        /// <summary>
        /// Opens the URL.
        /// </summary>
        /// <param name="url">URL.</param>
        public void OpenUrl(string url)
        {
            // All view work is posted through UISynchronizer, because Android WebViews must be
            // touched on the UI thread.
            UISynchronizer.RunSync(delegate
            {
                WebView concreteWebView = this.webMedia.GetViewElement() as WebView;
                WebView main = this.webMain.GetViewElement() as WebView;

                // If either layer does not wrap an Android WebView, the method quietly does
                // nothing.
                if (concreteWebView == null || main == null) return; // Note: Probably not the best way to handle this

                // Settings are applied again on every open: content and file access off,
                // JavaScript and DOM storage on, mixed content refused.
                concreteWebView.Settings.AllowContentAccess = false;
                concreteWebView.Settings.AllowFileAccess = false;
                concreteWebView.Settings.AllowUniversalAccessFromFileURLs = false;
                concreteWebView.Settings.JavaScriptEnabled = true;
                concreteWebView.Settings.DomStorageEnabled = true;
                concreteWebView.Settings.MixedContentMode = MixedContentHandling.NeverAllow;

                // A fresh client per open, carrying the handler's current routing settings.
                var client = new OverriddenWebClient(this, externalLinkProg, flatPayload, prefixUrl, vuforia, extLink);
                concreteWebView.SetWebViewClient(client);
                MainActivity.Instance.HandleControls(MainActivity.ViewMode.WEB);
                concreteWebView.LoadUrl(url);
                // The back button is shown together with the web page and is hidden again by its
                // click handler.
                var backButton = MainActivity.Instance.FindViewById<Button>(Resource.Id.btnBackWebClose);
                backButton.Visibility = ViewStates.Visible;
               
                // Closing clears the cache, hides the media view, blanks it with about:blank,
                // hides the button and returns the activity to main mode.
                backButton.Click += (sender, e) => {
                    concreteWebView.ClearCache(true);
                    concreteWebView.Visibility = ViewStates.Gone;
                    concreteWebView.LoadUrl("about:blank");
                    backButton.Visibility = ViewStates.Gone;
                    MainActivity.Instance.HandleControls(MainActivity.ViewMode.MAIN);
                };
            });
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <returns><c>true</c>, if document was opened, <c>false</c> otherwise.</returns>
        /// <param name="pageContent">Page content.</param>
        public bool OpenDoc(string pageContent, string title, ResourceType type, bool silent=false)
        {
            // Binary types return false without touching any view; OpenDocOffline handles those.
            if (type == ResourceType.PDF || type == ResourceType.DOC || type == ResourceType.MP3 || type == ResourceType.MP4)
            {
                return false;
            }
            else
            {
                UISynchronizer.RunSync(delegate
                {
                    WebView concreteWebView = this.webMedia.GetViewElement() as WebView;
                    WebView main = this.webMain.GetViewElement() as WebView;

                    if (concreteWebView == null || main == null) return; // Note: Probably not the best way to handle this

                    concreteWebView.Settings.AllowContentAccess = false;
                    concreteWebView.Settings.AllowFileAccess = false;
                    concreteWebView.Settings.AllowUniversalAccessFromFileURLs = false;
                    concreteWebView.Settings.JavaScriptEnabled = true;
                    concreteWebView.Settings.DomStorageEnabled = true;
                    concreteWebView.Settings.MixedContentMode = MixedContentHandling.NeverAllow; 
                    // Unlike OpenUrl, this allows media in the page to start playing without a
                    // tap.
                    concreteWebView.Settings.MediaPlaybackRequiresUserGesture = false;
                    var client = new OverriddenWebClient(this, externalLinkProg, flatPayload, prefixUrl, vuforia, extLink);
                    concreteWebView.SetWebViewClient(client);
                    // Silent loads keep the current view mode, so content can be placed in the
                    // hidden view; SetDefault relies on this.
                    if(!silent)
                        MainActivity.Instance.HandleControls(MainActivity.ViewMode.WEB);
                    // The HTML is given a fixed https base URL, so relative links resolve against
                    // it and the page gets a web origin instead of a data origin.
                    concreteWebView.LoadDataWithBaseURL("https://www.ebookreader.example", pageContent, "text/html", "UTF-8", null);
                });
                // True means the load was posted, and it is returned even when the views were
                // missing and nothing loaded.
                return true;
            }
        }

        public void SetDefault(Languages lang)
        {
            // English is read first and replaced only for French, so every other language shows
            // the English placeholder.
            var decoder = new FileDispatcher();
            var img = Convert.ToBase64String(decoder.GetBytes("build/Media_default_en.png"));
            if (lang == Languages.FR)
            {
                img = Convert.ToBase64String(decoder.GetBytes("build/Media_default_fr.png"));
            }

            // The image is inlined as a base64 data URI because the web view has file access
            // disabled. The load is silent, so the view mode is left unchanged.
            OpenDoc("<style>img{width:100%;height:auto;min-width:600px;min-height:500px;}</style><img src=\"data:image/png;base64," + img + "\" alt=\"Default\"/>", "Default", ResourceType.PNG, true);
        }

        /// <summary>
        /// Class to override web view nav client.
        /// </summary>
        private class OverriddenWebClient : WebViewClient
        {

            IProgress<ExternalLinkingPayload> externalLinkProg;
            ExternalLinkingPayload flatPayload;

            NativeMediaHandler parentHandler;
            string prefixUrl;
            Regex vuforia;
            Regex extLink;
            /// <summary>
            /// Keeps the parent's routing settings; each open creates a new instance.
            /// </summary>
            public OverriddenWebClient(NativeMediaHandler parentHandler, IProgress<ExternalLinkingPayload> externalLinkProg=null, ExternalLinkingPayload flatPayload=null, string prefixUrl=null, Regex vuforia=null, Regex extLink=null)
            {
                this.externalLinkProg = externalLinkProg;
                this.flatPayload = flatPayload;
                this.parentHandler = parentHandler;
                this.prefixUrl = prefixUrl;
                this.vuforia = vuforia;
                this.extLink = extLink;
            }

            /// <summary>
            /// Should the override URL loading.
            /// </summary>
            /// <returns><c>true</c>, if override URL loading was shoulded, <c>false</c> otherwise.</returns>
            /// <param name="view">View.</param>
            /// <param name="request">Request.</param>
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                // Checks run in a fixed order: PDF, external link, NAV or RES, then the vuforia
                // pattern, and finally loading in the same view. Every path returns true, so the
                // WebView never navigates on its own, and the fallback loads the URL explicitly.
                if (request.Url != null)
                {
                    string urlString = request.Url.ToString();
                    // linkTail is the text after the last slash; for example, ".../book/NAV?12,3"
                    // gives "NAV?12,3".
                    var linkStart = urlString.LastIndexOf('/');
                    var linkTail = urlString;
                    if (linkStart != -1)
                        linkTail = linkTail.Substring(linkStart + 1);
                    //PDF format:
                    if (request.Url.ToString().ToLower().EndsWith("pdf"))
                    {
                        // Any URL ending in "pdf", in any case, goes to an external viewer. If no
                        // app can handle it, the failure is ignored, and either way the page stays
                        // put.
                        var pdfIntent = new Intent(Intent.ActionView);
                        pdfIntent.SetDataAndType(request.Url, "application/pdf");
                        try
                        {
                            view.Context.StartActivity(pdfIntent);
                        }
                        catch (ActivityNotFoundException)
                        {
                        }
                        return true;
                    }
                    //External format
                    if (extLink != null && extLink.Match(urlString).Success || (prefixUrl != null && urlString.StartsWith(prefixUrl)))
                    {
                        // Occurrences of the prefix are swapped for the app's own scheme text
                        // before the link is parsed and reported. The activity switches back to
                        // main mode first.
                        urlString = urlString.Replace(prefixUrl, "prolibro-prolibro://");
                        MainActivity.Instance.HandleControls(MainActivity.ViewMode.MAIN);
                        externalLinkProg.Report(RALROZA.Utility.ExternalLinkingPayload.ExternalLinkingPayloadWithParse(urlString, prefixUrl));
                        return true;
                    }
                    //Internal (NAV and RES) format:
                    if (linkTail.StartsWith("NAV", StringComparison.OrdinalIgnoreCase) || linkTail.StartsWith("RES", StringComparison.OrdinalIgnoreCase))
                    {
                        // Splits only at the first '?': "NAV?12,3" becomes ["NAV", "12,3"].
                        var nvr = linkTail.Split(new char[] { '?' }, 2);

                        // RES links, NAV links without a query and NAV links without a payload are
                        // consumed with no action.
                        if (linkTail.StartsWith("NAV", StringComparison.OrdinalIgnoreCase) && flatPayload != null && nvr.Length > 1)
                        {
                            var urlParams = nvr[1].Split(',');
                            int number = 0;
                            // "12" is a positive number, so Hit becomes "12". "0" or "abc" does
                            // not start with "#", so it becomes the Resource. "#xyz" sets Hit to
                            // "-1" and Block to "#xyz".
                            if (int.TryParse(urlParams[0], out number) && number > 0)
                            {
                                flatPayload.PayloadDict[ExternalLinkingSection.Hit] = urlParams[0];
                            }
                            else if (!urlParams[0].StartsWith("#"))
                            {
                                flatPayload.PayloadDict[ExternalLinkingSection.Resource] = urlParams[0];
                            }
                            else
                            { // is guid link from TOC
                                flatPayload.PayloadDict[ExternalLinkingSection.Hit] = "-1";
                                flatPayload.PayloadDict[ExternalLinkingSection.Block] = urlParams[0];
                            }

                            // A second value overrides Block. "12,3" gives Hit "12" and Block "3",
                            // and "#g,5" ends with Block "5".
                            if (urlParams.Length > 1)
                            {
                                flatPayload.PayloadDict[ExternalLinkingSection.Block] = urlParams[1];
                            }
                            // Keys not written for this link keep the values left by earlier
                            // links, because the same payload instance is reused.
                            flatPayload.PayloadDict[ExternalLinkingSection.Operation] = "nav";
                            MainActivity.Instance.HandleControls(MainActivity.ViewMode.MAIN);
                            externalLinkProg.Report(flatPayload);
                        }

                        return true;
                    }
                    //Vuforia Format:
                    if(vuforia != null && vuforia.Match(urlString).Success)
                    {
                        // Links matching the vuforia pattern are passed to the parent handler and
                        // not loaded.
                        parentHandler.OpenVuforiaLink(urlString);
                        return true;
                    }
                }
                // Anything unmatched, including links when request.Url is present but fits no
                // rule, is loaded in the same view.
                view.LoadUrl(request.Url.ToString());
                return true;
            }
        }

        /// <summary>
        /// Decodes the resource as UTF-8 HTML and inserts a title and a script that defines
        /// readerArgumentString right after each "&lt;head&gt;" tag. It adds a doctype and opens
        /// the result as an argument frame, which OpenDoc loads into the web view. Without a
        /// "&lt;head&gt;" tag, nothing is inserted.
        /// </summary>
        public void OpenArgumentResource(IResource resource, IResourceMeta meta, string query)
        {
            var decodedString = Encoding.UTF8.GetString(resource.Value);
            var queryLiteral = JsonConvert.SerializeObject(query ?? string.Empty, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
            // The title is HTML-encoded before it is inserted into the title element.
            var setPayload = "<!DOCTYPE html>" + decodedString.Replace("<head>", "<head><title>" + System.Net.WebUtility.HtmlEncode(meta.Title) + "</title>" + "<script> var readerArgumentString=" + queryLiteral + ";</script>");
            this.OpenDoc(setPayload, meta.Id.ToString() + ".html",  ResourceType.ARGUMENT_FRAME, false);
        }

        public void OpenVuforiaLink(string dataStringData)
        {
        }

        public void OpenDocOffline(IResource resource, IResourceMeta meta)
        {
            // Each of these characters is replaced with '_' when the title becomes a file name.
            string ReservedChars = @"|\?*<"":>+[]/'";

            WebView concreteWebView = this.webMedia.GetViewElement() as WebView;
            WebView main = this.webMain.GetViewElement() as WebView;

            // The views serve only as a guard here; if either is missing, nothing is written or
            // shown.
            if (concreteWebView == null || main == null) return; // Note: Probably not the best way to handle this
            UISynchronizer.RunSync(delegate
            {

                // Only PDF, DOC, MP3 and MP4 are handled; other types are ignored.
                if (meta.Type == ResourceType.PDF || meta.Type == ResourceType.DOC)
                {
                    HandleDocument(resource.Value, meta.Type, meta.Title, ReservedChars);
                }
                else if (meta.Type == ResourceType.MP3 || meta.Type == ResourceType.MP4)
                {
                    // The activity switches to video mode before playback starts.
                    MainActivity.Instance.HandleControls(MainActivity.ViewMode.VIDEO);
                    HandleAudioVisual(resource.Value, meta.Type, meta.Title, ReservedChars);
                }
            });
        }

        /// <summary>
        /// Same dispatch as the overload above, but for raw bytes with an explicit type and title.
        /// </summary>
        public void OpenDocOffline(byte[] resource, ResourceType type, string title)
        {
            string ReservedChars = @"|\?*<"":>+[]/'";

            WebView concreteWebView = this.webMedia.GetViewElement() as WebView;
            WebView main = this.webMain.GetViewElement() as WebView;

            if (concreteWebView == null || main == null) return; // Note: Probably not the best way to handle this

            UISynchronizer.RunSync(delegate
            {
                if (type == ResourceType.PDF || type == ResourceType.DOC)
                {
                    HandleDocument(resource, type, title, ReservedChars);
                }
                else if (type == ResourceType.MP3 || type == ResourceType.MP4)
                {
                    MainActivity.Instance.HandleControls(MainActivity.ViewMode.VIDEO);
                    HandleAudioVisual(resource, type, title, ReservedChars);
                }
            });
        }

        private void HandleDocument(byte[] resource, ResourceType type, string title, String ReservedChars)
        {

            // A fixed folder under primary external storage, per package, created on first use.
            string filePath = "/storage/emulated/0/Android/data/" + MainActivity.Instance.PackageName + "/files/MediaFiles";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            string fileName = title;
            // The extension is the lowercased enum name, for example PDF gives "pdf". Unlike
            // HandleAudioVisual, the title is not checked for an existing extension.
            string extension = Enum.GetName(typeof(ResourceType), type).ToLower();
            fileName += "." + extension;

            // Replacement runs after the extension is added, and '.' is not reserved, so the
            // extension survives. For example, "A/B: notes" with PDF becomes "A_B_ notes.pdf".
            foreach (char c in ReservedChars)
            {
                fileName = fileName.Replace(c, '_');
            }

            //Create the file
            System.IO.File.WriteAllBytes(Path.Combine(filePath, fileName), resource);

            // A dialog offers two items: index 1 shares the file and index 0 opens it. The neutral
            // button just closes the dialog.
            new AlertDialog.Builder(MainActivity.Instance).SetTitle(MediaView.LABEL_VIEWSHARE_TITLE).SetItems(new string[] { MediaView.LABEL_VIEW_RESOURCE, MediaView.LABEL_SHARE_RESOURCE }, (object sender, DialogClickEventArgs args) =>
            {
                if (args.Which == 1)
                {
                    //Share:
                    var share = new Intent(Intent.ActionView);
                    // The URL is defined with "mailto:", so only email apps should handle this.
                    var uri = Android.Net.Uri.Parse("mailto:?subject=" + title + "&body=" + title);
                    // The mailto URI carries the title as both subject and body, and the saved
                    // file is attached as a file URI built from the encoded name.
                    share.SetData(uri);
                    share.PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse(string.Format("file://{0}", Path.Combine(filePath, Android.Net.Uri.Encode(fileName)))));
                    MainActivity.Instance.StartActivity(share);
                }
                else
                {

                    //Open:
                    try
                    {
                        // The file is made readable and exposed through the app's FileProvider
                        // authority with a read grant, so the chosen viewer can open it. The MIME
                        // type is "application/" plus the lowercase enum name, for example
                        // application/pdf.
                        var jfile = new Java.IO.File(Path.Combine(filePath, fileName));
                        jfile.SetReadable(true);
                        
                        var uri = FileProvider.GetUriForFile(MainActivity.Instance, MainActivity.fileProvider, jfile);
                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(uri, "application/" + Enum.GetName(typeof(ResourceType), type).ToLower());
                        intent.SetFlags(ActivityFlags.NoHistory);
                        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.NewDocument);
                        intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                        // A chooser lets the user pick the viewer; any failure is only written to
                        // the console.
                        MainActivity.Instance.StartActivity(Intent.CreateChooser(intent, MediaView.LABEL_CHOOSE_APP + ":"));
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.Message);
                    }
                }
            }).SetNeutralButton(Localization.Application.ALERT_DISCARD, (e, s) =>
            {
                return;
            }).Create().Show();
        }

        /// <summary>
        /// Handles the audio visual.
        /// </summary>
        /// <param name="resource">Resource.</param>
        /// <param name="type">Type.</param>
        /// <param name="title">Title.</param>
        private void HandleAudioVisual(byte[] resource, ResourceType type, string title, String ReservedChars)
        {
            // Audio and video are written to the temporary directory.
            var path = System.IO.Path.GetTempPath();

            var fileName = title;

            foreach (char c in ReservedChars)
            {
                fileName = fileName.Replace(c, '_');
            }

            // Here the extension keeps the enum's case, for example "MP4". It is appended unless
            // the title already ends with ".MP4" (case-sensitive), so "clip.MP4" is kept while
            // "clip.mp4" becomes "clip.mp4.MP4".
            string extension = Enum.GetName(typeof(ResourceType), type);
            if (!title.EndsWith("." + extension))
                fileName += "." + extension;

            //Create the file
            System.IO.File.WriteAllBytes(Path.Combine(path, fileName), resource);

            //Show it
            mediaVideo.SetVideoPath(string.Format("file://{0}", Path.Combine(path, Android.Net.Uri.Encode(fileName))));
            // Keeps the screen on during playback, which starts at once.
            mediaVideo.KeepScreenOn = true;
            mediaVideo.Start();
        }
    }
    
    /// <summary>
    /// Native shutdown handler.
    /// </summary>
    public class NativeShutdownHandler : RALROZA.Views.Interfaces.IShutdownHandler
    {
        /// <summary>
        /// The current download path.
        /// </summary>
        private readonly string currentDownloadPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeShutdownHandler"/> class.
        /// </summary>
        /// <param name="dataRedirect">Data redirect.</param>
        public NativeShutdownHandler(string dataRedirect)
        {
            // The URL to open when the app shuts down.
            this.currentDownloadPath = dataRedirect;
        }

        /// <summary>
        /// Executes the shutdown.
        /// </summary>
        public void ExecuteShutdown()
        {
            try
            {
                // Opens the redirect URL. If that throws, the app's store page for this package is
                // tried, and if that also throws, the error is logged.
                MainActivity.Instance.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(this.currentDownloadPath)));
            }
            catch (Exception)
            {
                try
                {
                    MainActivity.Instance.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + MainActivity.Instance.PackageName)));
                }
                catch (Exception e2)
                {
                    Service.Log.Error(e2);
                }
            }
            // The main activity is finished in every case, whether or not either page opened.
            MainActivity.Instance.Finish();
        }
    }
}
