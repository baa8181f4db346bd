/*
 * Launcher activity that shows the splash theme and then starts MainActivity. NoHistory drops it
 * from the back stack, so pressing Back on the main screen does not return here.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android;


namespace CalroRa.Droid
{
    [Activity(Label = "Deliver", MainLauncher = true, Icon = "@mipmap/ic_foreground", Theme="@style/Theme.Splash",ConfigurationChanges =ConfigChanges.Orientation | ConfigChanges.ScreenSize, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Portrait is also set in code, on top of the ScreenOrientation attribute.
            RequestedOrientation = ScreenOrientation.Portrait;
            
            //start MainActivity
            // The splash theme shows until this activity yields to the main screen.
            StartActivity(new Intent(this, typeof(MainActivity)));
        }
    }
}
