using CalroRa.Interfaces;
using Xamarin.Forms;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Platform dialogs the pages and view models use.
    /// </summary>
    public static class VMHelper
    {
        /// <summary>
        /// The platform's text prompt.
        /// </summary>
        public static IMessageDialog InputDialog => DependencyService.Get<IMessageDialog>();

        /// <summary>
        /// The platform's screen capture.
        /// </summary>
        public static IScreenshotService ScreenShot => DependencyService.Get<IScreenshotService>();
    }
}
