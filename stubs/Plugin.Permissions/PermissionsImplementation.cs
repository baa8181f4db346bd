// Stand-in for Plugin.Permissions (assembly Plugin.Permissions), which is not served. On Android the plugin completes
// its pending permission requests when the activity passes the user's answer on. The app makes no permission request
// and this device grants everything, so no request is ever pending.
using Android.Content.PM;

namespace Plugin.Permissions
{
    /// <summary>
    /// The permission requests of the app.
    /// </summary>
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        /// <summary>
        /// Takes the user's answer to a permission request; with no request pending there is nothing to complete.
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
