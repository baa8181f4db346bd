// Stand-in for CachedImageRenderer of Xamarin.FFImageLoading.Forms (assembly FFImageLoading.Forms.Platform), which is
// not served. The app shows no cached image, so the renderer has nothing to set up.
namespace FFImageLoading.Forms.Platform
{
    /// <summary>
    /// The renderer of cached images.
    /// </summary>
    public class CachedImageRenderer
    {
        /// <summary>
        /// Called by the activity at start.
        /// </summary>
        public static void Init(bool enableFastRenderer)
        {
        }
    }
}
