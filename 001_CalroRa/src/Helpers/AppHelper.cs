using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using CalroRa.Interfaces;
using CalroRa.Models;
using CalroRa.Models.DB;
using CalroRa.Models.Tables;
using CalroRa.Services;
using CalroRa.Utils;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Labels, connection and session state, and list sizes used across the app.
    /// </summary>
    public static class AppHelper
    {
        /// <summary>
        /// Height of one activity line (stop) row.
        /// </summary>
        const double ActivityLineRowHeight = 100;

        /// <summary>
        /// Height of one handling unit row.
        /// </summary>
        const double HandlingUnitRowHeight = 90;

        /// <summary>
        /// Height of one activity row.
        /// </summary>
        const double ActivityRowHeight = 60;

        /// <summary>
        /// The label of the current language for the key, or the key itself when no label is
        /// loaded for it (first run, before any sign-in).
        /// </summary>
        public static string getCurLngLbl(string key)
        {
            if (key != null && App.CurrentLanguageLbls != null && App.CurrentLanguageLbls.TryGetValue(key, out string label) && label != null)
                return label;

            return key;
        }

        /// <summary>
        /// Loads the labels cached at the last sign-in, so pages shown before signing in are in the
        /// user's language. Nothing is loaded on first run.
        /// </summary>
        public static void getCurLngLblsWhenUsrNotAuthenticated()
        {
            var settings = AppSettings.GetAppSettings();

            if (settings != null && !string.IsNullOrWhiteSpace(settings.LabelJSON))
            {
                App.CurrentLanguageLbls = JsonConvert.DeserializeObject<Dictionary<string, string>>(settings.LabelJSON) ?? new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Whether the device has a network connection and the active connection's server takes a
        /// connection within its ping timeout (in seconds; 0 sets none). While the test service
        /// AXLEMockService is installed, its IsConnected switch must be on as well.
        /// </summary>
        public static async Task<bool> IsConnected()
        {
            if (App.AXLEService is AXLEMockService mockService && !mockService.IsConnected)
                return false;

            var connection = App.ActiveConnection;
            if (!CrossConnectivity.Current.IsConnected || connection == null || !Uri.TryCreate(connection.ConnectionURL?.Trim(), UriKind.Absolute, out Uri server))
                return CrossConnectivity.Current.IsConnected;

            using (var client = new TcpClient())
            using (var timeout = new CancellationTokenSource())
            {
                if (connection.ConnectionPingTimeout > 0)
                    timeout.CancelAfter(TimeSpan.FromSeconds(connection.ConnectionPingTimeout));

                try
                {
                    await client.ConnectAsync(server.Host, server.Port, timeout.Token);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Makes sure a valid access token is at hand (from the token cache, refreshed when
        /// needed) and gives it to the service for its SOAP calls. Without one, the next sign-in
        /// page tells the user the token is no longer valid.
        /// </summary>
        public static async Task<bool> VerifyAuthentication()
        {
            var response = await D365AuthHelper.AuthenticateUserSilent();

            if (response?.AuthenticationResult == null)
            {
                App.VerifyAccessToken = false;
                return false;
            }

            if (App.AXLEService != null)
                App.AXLEService.AuthResponse = response;

            return true;
        }

        /// <summary>
        /// Signs out: clears the sign-in cookies and token cache, the signed-in user and worker,
        /// and the service's token.
        /// </summary>
        public static void Logout()
        {
            DependencyService.Get<IAuthenticator>()?.ClearCookies();

            Settings.Authenticated = false;
            Settings.AzureADUserInfo = new UserInfo();
            Settings.ActiveWorkerId = 0;
            Settings.ActiveWorkerFacility = 0;

            if (App.AXLEService != null)
                App.AXLEService.AuthResponse = null;
        }

        /// <summary>
        /// Re-reads the active connection after the connections changed and recolours the
        /// navigation bars with its colour.
        /// </summary>
        public static void UpdateActiveConnection()
        {
            App.ActiveConnection = ConnectionSettings.GetActiveConnection();

            if (Application.Current != null)
            {
                Application.Current.Resources["ThemeColor"] = App.ActiveConnection != null
                    ? App.ActiveConnection.ConnectionColorThemeARGB
                    : Color.FromHex(Constants.DefaultThemeColor);
            }
        }

        /// <summary>
        /// Height of one activity line row; a list of n lines is n times this.
        /// </summary>
        public static double GetActivityLineListStartHeight()
        {
            return ActivityLineRowHeight;
        }

        /// <summary>
        /// Height of a list showing count handling units.
        /// </summary>
        public static double GetHandlingUnitsListViewHeight(int count)
        {
            return HandlingUnitRowHeight * count;
        }

        /// <summary>
        /// Height of a list showing count activities.
        /// </summary>
        public static double GetActivityListViewHeight(int count)
        {
            return ActivityRowHeight * count;
        }

        /// <summary>
        /// Device name, carrier and app version, e.g. "Pixel 7 (Carrier) 1.4.12".
        /// </summary>
        public static string GetDeviceInfo()
        {
            var deviceInfo = DependencyService.Get<IDeviceInfo>();

            return $"{deviceInfo?.GetDeviceName()} ({deviceInfo?.GetCarrierName()}) {Xamarin.Essentials.AppInfo.VersionString}";
        }
    }
}
