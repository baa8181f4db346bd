// Stand-in for Launcher of Xamarin.Essentials (assembly Xamarin.Essentials); the served 1.8.1 throws on net10.0.
// The URI is handed to the device (stubs/Device), which subscribes to Opened, as Android hands it to another app.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Opens URIs in other apps.
    /// </summary>
    public static class Launcher
    {
        /// <summary>
        /// Raised with each URI the app opens; the device shows it.
        /// </summary>
        public static event Action<Uri> Opened;

        /// <summary>
        /// Opens the URI.
        /// </summary>
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        /// <summary>
        /// Opens the URI.
        /// </summary>
        public static Task OpenAsync(Uri uri)
        {
            Opened?.Invoke(uri);
            return Task.CompletedTask;
        }
    }
}
