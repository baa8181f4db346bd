// Stand-in for the IUserDialogs interface of Acr.UserDialogs (assembly Acr.UserDialogs), which is not served: only
// the loading overlay and the alerts the app uses.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Loading overlays and alerts.
    /// </summary>
    public interface IUserDialogs
    {
        /// <summary>
        /// Shows the loading overlay with the title, replacing any shown one.
        /// </summary>
        void ShowLoading(string title);

        /// <summary>
        /// Hides the loading overlay; harmless when none is shown.
        /// </summary>
        void HideLoading();

        /// <summary>
        /// Shows an alert without waiting for it.
        /// </summary>
        IDisposable Alert(string message, string title, string okText);

        /// <summary>
        /// Shows an alert and completes when it is dismissed.
        /// </summary>
        Task AlertAsync(string message, string title, string okText);
    }
}
