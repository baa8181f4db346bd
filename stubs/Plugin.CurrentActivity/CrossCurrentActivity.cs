// Stand-in for Plugin.CurrentActivity (assembly Plugin.CurrentActivity), which is not served. On Android the plugin
// tracks the activity in front through the activity lifecycle; here the device's back stack (DeviceHost) knows it.
using Android;
using Android.App;

namespace Plugin.CurrentActivity
{
    /// <summary>
    /// Gives the activity in front.
    /// </summary>
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    public interface ICurrentActivity
    {
        /// <summary>
        /// The activity in front, or null when the app has none.
        /// </summary>
        Activity Activity { get; }
    }

    class CurrentActivityImplementation : ICurrentActivity
    {
        public Activity Activity => DeviceHost.CurrentActivity;
    }
}
