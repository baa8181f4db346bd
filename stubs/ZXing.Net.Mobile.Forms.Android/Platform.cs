// Stand-in for the Android part of ZXing.Net.Mobile.Forms (assembly ZXing.Net.Mobile.Forms.Android), which is not
// served. On Android Init registers the scanner view's renderer; the device shows the scanner page as text and
// answers it with its `scan` command, so there is no renderer to register.
namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        /// <summary>
        /// Readies the scanner views; nothing to do on this device.
        /// </summary>
        public static void Init()
        {
        }
    }
}
