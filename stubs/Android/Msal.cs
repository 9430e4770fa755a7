// Stands in for the Android-only part of MSAL (Microsoft.Identity.Client) that the net10.0 package lacks:
// AuthenticationContinuationHelper, which hands an activity result back to an interactive sign-in. No
// Android browser activity returns results on this machine, so there is nothing to continue.
namespace Microsoft.Identity.Client
{
    public static class AuthenticationContinuationHelper
    {
        public static void SetAuthenticationContinuationEventArgs(int requestCode, Android.App.Result resultCode, Android.Content.Intent data) { }
    }
}
