/*
 * Builds the app's shared static state and reacts to network changes. The constructor turns on
 * token verification, creates the service, opens the SQLite database at a platform-supplied local
 * path, gets the GPS service, loads labels for a user who is not signed in, reads the active
 * connection, and then picks the main page for the platform. When the network returns, a toast is
 * shown and cached data is uploaded through SyncCache. A flag ensures only one upload runs at a
 * time. A disconnect only shows a toast.
 */
using CalroRa.Data;
using CalroRa.Helpers;
using CalroRa.Interfaces;
using CalroRa.Models.DB;
using CalroRa.Pages.Extended;
using CalroRa.Services;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using static CalroRa.Enums.Enum;
using CalroRa.Models.Tables;

namespace CalroRa
{
    public partial class App : Xamarin.Forms.Application
    {
        #region Parameters

        public static DB Database;
        public static IAXLEService AXLEService;

        public static string Mode;

        public static string DockOption;

        public static SYTATIAActivity CurrentActivity;

        public static IGPS GPS;

        public static Dictionary<string, string> CurrentLanguageLbls;

        public static string TransferOperation;

        public static bool VerifyAccessToken;

        public static ConnectionSettings ActiveConnection;

        #endregion Parameters
        public static ISyncBackground SyncBackground;
        public static bool InBackground;
        public App()
        {
            InitializeComponent();
            VerifyAccessToken = true;
            AXLEService = new AXLED365Service();
            Database = new DB(DependencyService.Get<IFileHelper>().GetLocalFilePath("DBSQLite.db3"));

            GPS = DependencyService.Get<IGPS>();

            // Created empty before the label helper below runs, so the static dictionary is never
            // null afterwards.
            CurrentLanguageLbls = new Dictionary<string, string>();
            AppHelper.getCurLngLblsWhenUsrNotAuthenticated();

            ActiveConnection = ConnectionSettings.GetActiveConnection();

            // Android starts with an empty navigation page; other platforms open the
            // authentication page as the root.
            if (Device.RuntimePlatform == Device.Android)
            {
                MainPage = new AXLENavigationPage();
            }
            else
            {
                MainPage = new AXLENavigationPage(new Pages.AuthenticationPage());
            }

            //Subscribe to network connection/disconnection
            CrossConnectivity.Current.ConnectivityChanged -= HandleConnectivityChanged;
            // Removing before adding keeps a single subscription even if the constructor runs more
            // than once.
            CrossConnectivity.Current.ConnectivityChanged += HandleConnectivityChanged;
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        /// <summary>
        /// Shared by all connectivity events; it is true while an upload started by this handler is
        /// running.
        /// </summary>
        bool ProcessingCacheData { get; set; } = false;
        private async void HandleConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Records whether this call set the flag, so the finally block clears it only in that
            // case.
            bool startedSync = false;
            try
            {
                if (e.IsConnected)
                {

                    await ToastHelper.Info("Connected", 2);
                    if (!ProcessingCacheData)
                    {
                        // The flag is set before the await, so an event that arrives during the
                        // upload sees it and skips.
                        ProcessingCacheData = startedSync = true;
                        List<GenericObjectCacheDB> lstResults = await AXLEService.SyncCache(DBType.All);
                        // An empty result list shows no toast.
                        if (lstResults.Count > 0)
                        {
                            await ToastHelper.Success("Processed Data.", 2);
                        }
                    }
                }
                else
                {

                    await ToastHelper.Info("Disconnected", 2);

                }

            }
            catch (Exception ex)
            {
                // Errors from the toasts or the sync are logged here because no caller can await
                // an async void handler.
                LogHelper.Exception(ex);
            }
            finally
            {
                // Only the call that started the upload clears the flag, so a connectivity change
                // while it runs does not let a second upload start.
                if (startedSync)
                {
                    ProcessingCacheData = false;
                }
            }
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
