// Part of the Android stand-in: the Android-only member of ADAL (Microsoft.IdentityModel.Clients.ActiveDirectory).
// The served ADAL 5.3.0 package is its netstandard build, which lacks this class; a stand-in assembly of ADAL's
// own name would clash with it, so the class lives here, beside the Android types it takes.
using Android.App;
using Android.Content;

namespace Microsoft.IdentityModel.Clients.ActiveDirectory
{
    /// <summary>
    /// Passes activity results on to a pending interactive sign-in.
    /// </summary>
    public static class AuthenticationAgentContinuationHelper
    {
        /// <summary>
        /// On Android this completes a sign-in made in ADAL's browser activity. On this device the sign-in browser is a
        /// custom web UI that returns without an activity, so no sign-in ever waits here.
        /// </summary>
        public static void SetAuthenticationAgentContinuationEventArgs(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}
