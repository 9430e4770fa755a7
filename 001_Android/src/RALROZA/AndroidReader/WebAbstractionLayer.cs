using System;
using System.IO;
using System.Text;
using Android.Webkit;
using Newtonsoft.Json.Linq;
using RALROZA.AndroidReader.Src.Utils;
using RALROZA.Controllers;
using RALROZA.Interfaces;
using RALROZA.WebInterpreter;

namespace RALROZA.AndroidReader
{
    /// <summary>
    /// Joins a web view to the router: the page is served from the web bundle at https://build/, posts
    /// its messages through the JavaScript interface "Native" and gets each answer in receive(answer).
    /// </summary>
    public class WebAbstractionLayer : IWebAbstractionLayer
    {
        public const string JavascriptInterfaceName = "Native";

        private const string BundleRoot = "https://build/";

        private readonly WebView webView;

        private int bookOpens;

        public WebAbstractionLayer(WebView webView)
        {
            this.webView = webView;
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.DomStorageEnabled = true;
            webView.SetWebViewClient(new BundleClient(this));
            webView.AddJavascriptInterface(new PostingJavascriptInterface(this), JavascriptInterfaceName);
        }

        /// <summary>
        /// The count of book opens, handed to the page in its initializationVariable.
        /// </summary>
        public void SetBookOpens(int bookOpens)
        {
            this.bookOpens = bookOpens;
        }

        public void SetViewingFromResource(string url)
        {
            webView.LoadUrl(url);
        }

        /// <summary>
        /// A message posted by the page; the router answers it through SendResponse.
        /// </summary>
        public void PostMessage(string message)
        {
            ReaderApplication.Current.Router.PostMessage(message, this);
        }

        public object GetViewElement()
        {
            return webView;
        }

        public void SendResponse(object rawResponse)
        {
            var json = rawResponse as string ?? ReaderApplication.Current.Router.Serialize(rawResponse);
            UISynchronizer.RunSync(() => webView.EvaluateJavascript("receive(" + json + ");", null));
        }

        /// <summary>
        /// Serves https://build/* from the web bundle: html pages built for Android by the
        /// HTMLInterpreter, other files as they are.
        /// </summary>
        private class BundleClient : WebViewClient
        {
            private readonly WebAbstractionLayer layer;

            public BundleClient(WebAbstractionLayer layer)
            {
                this.layer = layer;
            }

            public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
            {
                var url = request.Url.ToString();
                if (!url.StartsWith(BundleRoot, StringComparison.OrdinalIgnoreCase))
                    return null;

                using (var dispatcher = new FileDispatcher())
                {
                    var path = url.Substring("https://".Length);
                    dispatcher.Decode(path, out string baseUrl, out string json, out bool noInitVariable);
                    if (!dispatcher.ResourceExists(baseUrl))
                        return null;

                    var extension = Path.GetExtension(baseUrl).TrimStart('.');
                    var mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension) ?? "application/octet-stream";
                    if (extension == "html")
                    {
                        var initialization = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
                        initialization["bookOpens"] = layer.bookOpens;
                        var page = new HTMLInterpreter(RALROZA.WebInterpreter.Platform.Android).BuildPageURL(baseUrl, initialization, false, !noInitVariable);
                        return new WebResourceResponse(mimeType, "UTF-8", new MemoryStream(Encoding.UTF8.GetBytes(page)));
                    }
                    return new WebResourceResponse(mimeType, null, new MemoryStream(dispatcher.GetBytes(baseUrl)));
                }
            }
        }
    }
}
