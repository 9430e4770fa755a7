/*
 * Exposes a Post method to page JavaScript and forwards each message to its WebAbstractionLayer.
 */
using Android.Webkit;
using Java.Interop;

namespace RALROZA.AndroidReader.Src.Utils
{
    class PostingJavascriptInterface : Java.Lang.Object
    {
        WebAbstractionLayer Layer { get; set; }
        public PostingJavascriptInterface(WebAbstractionLayer layer)
        {
            this.Layer = layer;
        }

        /// <summary>
        /// Both attributes are needed for a WebView's JavaScript to be able to call this method.
        /// </summary>
        [Export]
        [JavascriptInterface]
        public void Post(string message)
        {
            this.Layer.PostMessage(message);
        }
    }
}
