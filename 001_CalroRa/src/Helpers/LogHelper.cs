using System;
using System.Diagnostics;
using Microsoft.AppCenter.Crashes;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Logging and reporting of caught exceptions.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// The text a queued item keeps while it could not be sent for lack of a connection;
        /// SyncCache retries items with exactly this text.
        /// </summary>
        const string NotConnectedMessage = "Not Connected.";

        /// <summary>
        /// Logs the exception, shows its message as an error toast when showMessage (callers that
        /// show their own alert pass false), and reports it to AppCenter when the active
        /// connection enables error reporting.
        /// </summary>
        public static void Exception(this Exception ex, bool showMessage = true)
        {
            Console.WriteLine(ex);
            Debug.WriteLine(ex);

            if (showMessage)
            {
                ToastHelper.Error(GetExceptionMessage(ex.Message));
            }

            if (App.ActiveConnection?.EnableErrorReporting == true)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// The user text of an exception message, stored as a queued item's error. It is never
        /// exactly "Not Connected.", which would make the item look merely offline.
        /// </summary>
        public static string GetExceptionMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
                return AppHelper.getCurLngLbl("ServerErrorContactAdmin");

            message = message.Trim();

            return message == NotConnectedMessage ? $"{AppHelper.getCurLngLbl("ServerErrorContactAdmin")} ({message})" : message;
        }
    }
}
