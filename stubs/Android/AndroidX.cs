// Stands in for Xamarin.AndroidX.Core: FileProvider hands out content:// URIs for files under the app's folders.
namespace AndroidX.Core.Content
{
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + Android.Net.Uri.Encode(Path.GetFileName(file.AbsolutePath)));
    }
}

namespace AndroidX.Core.App
{
    // Only named in a using; the namespace needs one type to exist.
    public class ActivityCompat : Java.Lang.Object { }
}
