// Stand-in for UserDialogs of Acr.UserDialogs (assembly Acr.UserDialogs), which is not served. Alerts are shown as
// Xamarin.Forms alerts of the main page, so the device (stubs/Device) shows and answers them like every other
// alert; the loading overlay is a text the device shows, told through LoadingChanged.
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Gives the dialogs of the device.
    /// </summary>
    public static class UserDialogs
    {
        static readonly object loadingLock = new object();
        static string loadingText;

        /// <summary>
        /// Gets the dialogs.
        /// </summary>
        public static IUserDialogs Instance { get; } = new UserDialogsImplementation();

        /// <summary>
        /// Gets the text of the shown loading overlay, or null when none is shown.
        /// </summary>
        public static string LoadingText
        {
            get { lock (loadingLock) return loadingText; }
        }

        /// <summary>
        /// Raised with the new loading text (null when hidden) each time the overlay changes.
        /// </summary>
        public static event Action<string> LoadingChanged;

        /// <summary>
        /// Called by the activity at start with a way to find the top activity. The dialogs here go through
        /// Xamarin.Forms and need no activity.
        /// </summary>
        public static void Init(Func<object> topActivityFactory)
        {
        }

        /// <summary>
        /// Sets the loading text; raises LoadingChanged when it changes. Called from any thread.
        /// </summary>
        internal static void SetLoading(string text)
        {
            lock (loadingLock)
            {
                if (loadingText == text)
                    return;
                loadingText = text;
            }
            LoadingChanged?.Invoke(text);
        }
    }

    /// <summary>
    /// The dialogs of the device.
    /// </summary>
    class UserDialogsImplementation : IUserDialogs
    {
        public void ShowLoading(string title) => UserDialogs.SetLoading(title ?? string.Empty);

        public void HideLoading() => UserDialogs.SetLoading(null);

        public IDisposable Alert(string message, string title, string okText)
        {
            AlertAsync(message, title, okText);
            return new NoDismiss();
        }

        public Task AlertAsync(string message, string title, string okText)
        {
            var dismissed = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Application.Current.MainPage.DisplayAlert(title, message, okText);
                    dismissed.SetResult(true);
                }
                catch (Exception ex)
                {
                    dismissed.SetException(ex);
                }
            });
            return dismissed.Task;
        }

        /// <summary>
        /// A Xamarin.Forms alert cannot be closed from code, so disposing the handle of an alert does nothing.
        /// </summary>
        class NoDismiss : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
