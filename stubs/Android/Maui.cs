// Stands in for Microsoft.Maui.Essentials' Android Platform.Init: there are no Essentials services to hook up.
namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
    }
}
