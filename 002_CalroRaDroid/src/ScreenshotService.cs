/*
 * Draws the current activity's root view into a bitmap the size of the view and encodes it as PNG,
 * all synchronously. The work is done before returning, so the task comes back already completed.
 */
using System.IO;
using System.Threading.Tasks;

using Android.Graphics;
using Plugin.CurrentActivity;

using CalroRa.Droid;
using CalroRa.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(ScreenshotService))]
namespace CalroRa.Droid
{
    /// <summary>
    /// Captures the current activity's window as a PNG.
    /// </summary>
    public class ScreenshotService : IScreenshotService
    {
        public Task<byte[]> CaptureAsync()
        {
            var view = CrossCurrentActivity.Current.Activity.Window.DecorView.RootView;
            using (var bitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888))
            using (var stream = new MemoryStream())
            {
                view.Draw(new Canvas(bitmap));
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                // ToArray copies the bytes before the using blocks dispose the stream and the
                // bitmap.
                return Task.FromResult(stream.ToArray());
            }
        }
    }
}
