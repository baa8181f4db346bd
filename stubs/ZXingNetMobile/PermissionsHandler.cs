// Stand-in for the Android part of ZXing.Net.Mobile (assembly ZXingNetMobile), which is not served. On Android the
// scanner asks for the camera permission and waits for the answer the activity passes on. The scanner stand-in
// (stubs/ZXing.Net.Mobile.Forms) needs no camera, so it never waits for an answer.
using Android.Content.PM;

namespace ZXing.Net.Mobile.Android
{
    /// <summary>
    /// Receives the answers to the scanner's permission requests.
    /// </summary>
    public static class PermissionsHandler
    {
        /// <summary>
        /// Takes the user's answer to a permission request; no scanner request is ever pending.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
