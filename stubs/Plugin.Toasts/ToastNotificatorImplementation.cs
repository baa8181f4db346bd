// Stand-in for the Android ToastNotificatorImplementation of Toasts.Forms.Plugin (assembly Plugin.Toasts), which is
// not served. The toast is drawn by the device (stubs/Device), which subscribes to Shown; Notify completes at once,
// as a toast does not wait to be read.
using System;
using System.Threading.Tasks;

namespace Plugin.Toasts
{
    /// <summary>
    /// Hands each toast to the device.
    /// </summary>
    public class ToastNotificatorImplementation : IToastNotificator
    {
        /// <summary>
        /// Raised for each toast with its title and description; the device shows it.
        /// </summary>
        public static event Action<string, string> Shown;

        /// <summary>
        /// Called by the activity at start. The device needs no activity to show a toast.
        /// </summary>
        public static void Init(object activity)
        {
        }

        /// <inheritdoc/>
        public Task<INotificationResult> Notify(INotificationOptions options)
        {
            Shown?.Invoke(options.Title, options.Description);
            return Task.FromResult<INotificationResult>(new NotificationResult());
        }
    }
}
