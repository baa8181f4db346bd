// Part of the stand-in for Mono.Android: Android.App.Activity, one screen of the app. The device (DeviceHost) creates
// activities, keeps them on its back stack and calls their callbacks on the main thread, as Android does.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// One screen of the app; OnCreate is called once when it is started.
    /// </summary>
    public class Activity : Context
    {
        /// <summary>
        /// The orientation the activity asks for; the device stays in portrait.
        /// </summary>
        public virtual ScreenOrientation RequestedOrientation { get; set; }

        /// <summary>
        /// The window the activity shows: the device's screen.
        /// </summary>
        public Window Window { get; } = new Window();

        /// <summary>
        /// Called when the activity is started, with the state it saved before (null here: nothing is saved).
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Called after OnCreate, when the activity becomes visible.
        /// </summary>
        protected internal virtual void OnStart()
        {
        }

        /// <summary>
        /// Called when the activity is finished, before it is dropped.
        /// </summary>
        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Starts the activity the intent names, after the current main-thread work, as Android does.
        /// </summary>
        public virtual void StartActivity(Intent intent) => DeviceHost.Post(() => DeviceHost.Start(intent.ActivityType, this));

        /// <summary>
        /// Closes the activity: it leaves the back stack and the one below comes to the front.
        /// </summary>
        public virtual void Finish()
        {
            if (DeviceHost.Remove(this))
                OnDestroy();
        }

        /// <summary>
        /// Finds a view of the activity's content view by id. No layout is inflated on this device, so there is
        /// none to find.
        /// </summary>
        public T FindViewById<T>(int id) where T : View => null;

        /// <summary>
        /// Called with the result of an activity this one started for a result.
        /// </summary>
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        /// <summary>
        /// Called with the user's answer to a permission request.
        /// </summary>
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>
        /// Called when the back button is pressed; by default the activity finishes.
        /// </summary>
        public virtual void OnBackPressed() => Finish();
    }
}
