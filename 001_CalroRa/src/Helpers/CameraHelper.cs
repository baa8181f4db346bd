using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Photos from the device camera.
    /// </summary>
    public static class CameraHelper
    {
        /// <summary>
        /// Takes a photo and returns its bytes, or null when the user cancels.
        /// </summary>
        public static async Task<byte[]> GetPhoto()
        {
            var photo = await MediaPicker.CapturePhotoAsync();
            if (photo == null)
                return null;

            using (var stream = await photo.OpenReadAsync())
            using (var memory = new MemoryStream())
            {
                await stream.CopyToAsync(memory);
                return memory.ToArray();
            }
        }
    }
}
