// Stands in for Mono.Android's Android.Webkit bindings. There is no browser engine: a WebView records what it
// is asked to load or evaluate, serves loads through its client's ShouldInterceptRequest, and hands the page's
// JavaScript-interface calls on to the registered objects (the host plays the page's part).
using System.Reflection;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public enum MixedContentHandling
    {
        AlwaysAllow = 0,
        NeverAllow = 1,
        CompatibilityMode = 2
    }

    public class WebSettings : Java.Lang.Object
    {
        /// <summary>
        /// Starts false here, while Android's WebSettings allows content access by default.
        /// </summary>
        public bool AllowContentAccess { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool MediaPlaybackRequiresUserGesture { get; set; } = true;
        public MixedContentHandling MixedContentMode { get; set; } = MixedContentHandling.NeverAllow;
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }
        public string Encoding { get; }
        public Stream Data { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class JavascriptInterfaceAttribute : Attribute { }

    public class MimeTypeMap : Java.Lang.Object
    {
        private static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["html"] = "text/html", ["js"] = "application/javascript", ["css"] = "text/css", ["json"] = "application/json",
            ["png"] = "image/png", ["jpg"] = "image/jpeg", ["svg"] = "image/svg+xml"
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        /// <summary>
        /// Only these seven extensions resolve here, while Android's map knows many more.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension) => types.TryGetValue(extension.ToLowerInvariant(), out var type) ? type : null;
    }

    public class WebView : View
    {
        private class Request : IWebResourceRequest
        {
            public Android.Net.Uri Url { get; set; }
        }

        private readonly Dictionary<string, Java.Lang.Object> javascriptInterfaces = new Dictionary<string, Java.Lang.Object>();
        private WebViewClient client;

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>URLs (or base URLs of data) loaded, in order.</summary>
        public List<string> Loaded { get; } = new List<string>();

        /// <summary>Scripts evaluated in the page, in order.</summary>
        public List<string> Evaluated { get; } = new List<string>();

        /// <summary>The document of the last load: what the client served, or the data given.</summary>
        public string Page { get; private set; }

        /// <summary>Raised for each script evaluated in the page.</summary>
        public event Action<string> JavascriptEvaluated;

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void LoadUrl(string url)
        {
            lock (Loaded)
                Loaded.Add(url);
            // Runs the client synchronously on the caller's thread, and a null response just
            // leaves Page null; Android calls it on a background thread and otherwise loads the
            // URL itself.
            var response = client?.ShouldInterceptRequest(this, new Request { Url = Android.Net.Uri.Parse(url) });
            using (var reader = response?.Data == null ? null : new StreamReader(response.Data))
                Page = reader?.ReadToEnd();
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            lock (Loaded)
                Loaded.Add(baseUrl);
            Page = data;
        }

        /// <summary>
        /// Has no effect here, while Android's WebView clears its resource cache.
        /// </summary>
        public void ClearCache(bool includeDiskFiles) { }

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => javascriptInterfaces[interfaceName] = obj;

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            lock (Evaluated)
                Evaluated.Add(script);
            JavascriptEvaluated?.Invoke(script);
            // The callback gets null at once, while Android later passes the script's result as a
            // JSON string.
            resultCallback?.OnReceiveValue(null);
        }

        /// <summary>What the page's script does when it calls window.[interfaceName].[method](args).</summary>
        public object CallJavascriptInterface(string interfaceName, string method, params object[] args)
        {
            var target = javascriptInterfaces[interfaceName];
            var member = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Single(m => m.Name == method && m.GetCustomAttribute<JavascriptInterfaceAttribute>() != null);
            try
            {
                return member.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
                throw;
            }
        }

        /// <summary>What a tap on a link in the page does.</summary>
        public void Navigate(string url)
        {
            if (client == null || !client.ShouldOverrideUrlLoading(this, new Request { Url = Android.Net.Uri.Parse(url) }))
                LoadUrl(url);
        }
    }
}
