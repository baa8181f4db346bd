using System;
using System.Threading.Tasks;
using CalroRa.Enums;
using Plugin.Toasts;
using Xamarin.Forms;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Short notices that do not block the page. Each is shown on the UI thread, so it may be
    /// called from any thread; without a registered notificator nothing is shown.
    /// </summary>
    public static class ToastHelper
    {
        /// <summary>
        /// An information toast.
        /// </summary>
        public static Task Info(string msg, int seconds = 2)
        {
            return Show("Info", msg, seconds);
        }

        /// <summary>
        /// An information toast of the given length.
        /// </summary>
        public static Task Info(string msg, ToastLength length)
        {
            return Info(msg, Seconds(length));
        }

        /// <summary>
        /// An error toast.
        /// </summary>
        public static Task Error(string msg, int seconds = 2)
        {
            return Show("Error", msg, seconds);
        }

        /// <summary>
        /// An error toast of the given length.
        /// </summary>
        public static Task Error(string msg, ToastLength length)
        {
            return Error(msg, Seconds(length));
        }

        /// <summary>
        /// A success toast.
        /// </summary>
        public static Task Success(string msg, int seconds = 2)
        {
            return Show("Success", msg, seconds);
        }

        static int Seconds(ToastLength length)
        {
            switch (length)
            {
                case ToastLength.Short:
                    return 1;
                case ToastLength.Long:
                    return 4;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Completes once the toast is handed to the notificator. The notificator decides how
        /// long a toast stays (Toasts.Forms.Plugin takes no duration), so seconds is only the
        /// intended length.
        /// </summary>
        static Task Show(string title, string msg, int seconds)
        {
            var notificator = DependencyService.Get<IToastNotificator>();
            if (notificator == null)
                return Task.CompletedTask;

            var shown = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await notificator.Notify(new NotificationOptions { Title = title, Description = msg });
                    shown.SetResult(true);
                }
                catch (Exception ex)
                {
                    shown.SetException(ex);
                }
            });

            return shown.Task;
        }
    }
}
