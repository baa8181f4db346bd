/*
 * Hosts the Xamarin.Forms app. OnCreate starts App Center, forces TLS 1.2 and initializes the
 * popup, dialog, image, maps, barcode and toast plugins. It then loads App and makes an
 * authentication page, wrapped in a navigation page, the root page. Methods exported to Java let
 * outside code install a mock connection and service, seed the cache, toggle the mock connection
 * state and read cached rows as JSON. Activity results, permission results and Back presses are
 * forwarded to the libraries that depend on them, and any exception during OnCreate is logged
 * instead of rethrown.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Acr.UserDialogs;

using ZXing;
using System.Diagnostics;
using Plugin.Permissions;
using ZXing.Net.Mobile.Android;

using FFImageLoading.Forms.Platform;
using AndroidX.AppCompat.Widget;
using Android;
using Android.Content;
using CalroRa.MockData;
using System.Linq;
using CalroRa.Services;
using CalroRa.Helpers;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Plugin.Toasts;
using CalroRa.Models.Tables;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime;
using Rg.Plugins.Popup.Services;
using CalroRa.Interfaces;

namespace CalroRa.Droid
{
    /// <summary>
    /// MainLauncher is false because the splash activity starts this one, and because screen-size
    /// and orientation changes are handled here, a rotation does not recreate the activity or rerun
    /// OnCreate.
    /// </summary>
    [Activity(Label = "Deliver", MainLauncher = false, Theme = "@style/MyTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // Analytics and crash reporting start before the rest of OnCreate, so the later
                // startup steps run with them already active.
                AppCenter.Start("APP_CENTER_SECRET",
                   typeof(Analytics), typeof(Crashes));
                // The tab and toolbar layouts are assigned before base.OnCreate, which is where
                // FormsAppCompatActivity reads them.
                TabLayoutResource = Resource.Layout.Tabbar;
                ToolbarResource = Resource.Layout.Toolbar;

                // set up ec certficates
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The handler accepts a server certificate only when the platform reported no SSL
                // policy errors, and each run of OnCreate adds one more handler.
                ServicePointManager.ServerCertificateValidationCallback += delegate (object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };

                base.OnCreate(bundle);
                Rg.Plugins.Popup.Popup.Init(this, bundle);
                // The Expander flag is set before Forms.Init, because flags set after
                // initialization are not applied.
                Forms.SetFlags("Expander_Experimental");
                Forms.Init(this, bundle);

                // The lambda resolves the current activity each time a dialog is shown, not once
                // at startup.
                UserDialogs.Init(() => Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity);
                CachedImageRenderer.Init(true);
                Xamarin.FormsGoogleMaps.Init(this, bundle);
                DependencyService.Register<ToastNotificatorImplementation>();
                DependencyService.Register<IScreenshotService, ScreenshotService>();

                ZXing.Net.Mobile.Forms.Android.Platform.Init();
                CachedImageRenderer.Init(true);

                ToastNotificatorImplementation.Init(this);

                var app = new App();

                LoadApplication(app);
                Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                // This root page replaces any MainPage that App set during LoadApplication.
                app.MainPage = new CalroRa.Pages.Extended.AXLENavigationPage(new CalroRa.Pages.AuthenticationPage());
            }
            catch (Exception ex)
            {
                // The exception is logged under a tag from a localized label, and the activity
                // stays up with whatever steps had finished.
                Android.Util.Log.Error(AppHelper.getCurLngLbl("TELRIRIXDeliver"), ex.ToString());
            }
        }
        /// <summary>
        /// After this call, App.AXLEService is an AXLEMockService, which ChangeConnectionState
        /// requires.
        /// </summary>
        [Java.Interop.Export("SetupMockData")]
        public void SetupMockData()
        {
            ConnectionSettingsMockData active_test_connections_data = new ConnectionSettingsMockData();
            active_test_connections_data.buildLoonMockData();

            App.ActiveConnection = active_test_connections_data.loonMockConnection; 
            App.AXLEService = new AXLEMockService();

        }
        [Java.Interop.Export("SetupMockCacheData")]
        public void SetupMockCacheData(int recordsToSeed)
        {
            new CacheMockData().seedCacheMockData(recordsToSeed);
        }

        /// <summary>
        /// The as cast yields null unless SetupMockData has run first, and setting IsConnected on
        /// null throws NullReferenceException.
        /// </summary>
        [Java.Interop.Export("ChangeConnectionState")]
        public void ChangeConnectionState(bool state)
        {
            (App.AXLEService as AXLEMockService).IsConnected = state;
        }
        [Java.Interop.Export("GetCacheData")]
        public string GetCacheData()
        {
            // Returns every cached GenericObjectCacheDB row, serialized as one JSON array.
            return JsonConvert.SerializeObject(App.Database.GetData<GenericObjectCacheDB>());

        }
        [Java.Interop.Export("GetActivityLines")]
        public string GetActivityLines(string activity)
        {
            // A non-numeric string throws FormatException, while for example "42" returns only the
            // lines whose Activity equals 42.
            Int64 activity_value = Convert.ToInt64(activity);
            return JsonConvert.SerializeObject(App.Database.GetData<SYTATIAActivityLineLogisticsLine>().Where(x => x.Activity == activity_value));

        }
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Passes the result to the ADAL continuation helper so that a pending interactive
            // sign-in can finish.
            Microsoft.IdentityModel.Clients.ActiveDirectory.AuthenticationAgentContinuationHelper.SetAuthenticationAgentContinuationEventArgs(requestCode, resultCode, data);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Both permission libraries receive the same result, so requests made through either
            // of them complete.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnBackPressed()
        {
            // SendBackPressed closes the top popup when one is open; otherwise it falls back to the
            // base handler.
            Rg.Plugins.Popup.Popup.SendBackPressed(base.OnBackPressed);
        }
    }
}
