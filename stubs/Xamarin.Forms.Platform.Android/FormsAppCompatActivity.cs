// Part of the stand-in for Xamarin.Forms.Platform.Android: FormsAppCompatActivity, the activity that shows a
// Xamarin.Forms application. It follows the application's MainPage, starts the application, and passes back to its
// pages, as on Android; no layout is inflated on this device.
using System;
using System.ComponentModel;
using AndroidX.AppCompat.App;
using Bundle = Android.OS.Bundle;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// An activity that shows a Xamarin.Forms application.
    /// </summary>
    public class FormsAppCompatActivity : AppCompatActivity
    {
        Application application;
        bool created;

        /// <summary>
        /// The layout resource of the tab bar.
        /// </summary>
        public static int TabLayoutResource { get; set; }

        /// <summary>
        /// The layout resource of the toolbar.
        /// </summary>
        public static int ToolbarResource { get; set; }

        /// <summary>
        /// The platform showing the application's pages; null until LoadApplication.
        /// </summary>
        public Platform Platform { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            created = true;
        }

        /// <summary>
        /// Shows the application: its MainPage now and whenever it changes.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            if (!created)
                throw new InvalidOperationException("Activity OnCreate was not called prior to loading the application. Did you forget a base.OnCreate call?");
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            Platform = new Platform();
            application.NavigationProxy.Inner = Platform;
            application.PropertyChanged += OnApplicationPropertyChanged;
            Platform.SetPage(application.MainPage);
        }

        /// <summary>
        /// Starts the application once the activity is visible.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            application?.SendStart();
        }

        protected override void OnDestroy()
        {
            if (application != null)
                application.PropertyChanged -= OnApplicationPropertyChanged;
            Platform?.Dispose();
            base.OnDestroy();
        }

        /// <summary>
        /// Passes back to the page in front; when no page uses it, the activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (Platform != null && Platform.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                Platform.SetPage(application.MainPage);
        }
    }
}
