/*
 * A static relay that passes incoming link URLs from the gateway activity to whichever code
 * subscribes. It also keeps the latest URL for subscribers that attach later.
 */
using Android.Content;
using System;

namespace RALROZA.AndroidReader.Src.Utils
{
    public static class LinkConnector
    {
        public static string LastUrlReceived;
        public static EventHandler<string> UrlReceived;

        static void FireUrlReceived(string url)
        {

            // The URL is passed as both sender and argument.
            UrlReceived?.Invoke(url, url);
        }

        /// <summary>
        /// Fed an android intent that may have a browsable category
        /// </summary>
        public static void Feed(Intent intent)
        {
            // Intents without the browsable category are ignored, and the stored URL is left
            // unchanged.
            if (intent.HasCategory(Intent.CategoryBrowsable))
            {
                Feed(intent.DataString);
            }
        }

        public static void Feed(string url)
        {
            // Stored before the event is raised, so a late subscriber can still read it.
            LastUrlReceived = url;
            FireUrlReceived(url);
        }
    }
}
