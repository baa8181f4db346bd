// Stand-in for the AndroidX AppCompat library (assembly Xamarin.AndroidX.AppCompat): the activity base with a support
// action bar, and the Toolbar widget. The device draws no native bar: Xamarin.Forms toolbar items are shown as text.
using Android.App;
using AndroidX.AppCompat.Widget;

namespace AndroidX.AppCompat.App
{
    /// <summary>
    /// An activity whose action bar can be a Toolbar.
    /// </summary>
    public class AppCompatActivity : Activity
    {
        /// <summary>
        /// Uses the toolbar as the activity's action bar; null leaves the theme's bar.
        /// </summary>
        public void SetSupportActionBar(Toolbar toolbar)
        {
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>
    /// The action bar widget of a layout.
    /// </summary>
    public class Toolbar : Android.Views.View
    {
    }
}
