// Part of the stand-in for Mono.Android: Android.Content.Context, with the system services, and Intent.
using System;

namespace Android.Content
{
    /// <summary>
    /// The app environment an activity runs in.
    /// </summary>
    public abstract class Context
    {
        public const string LocationService = "location";

        public const string TelephonyService = "phone";

        /// <summary>
        /// The system service of the name, or null for one the stand-in does not have.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            LocationService => Locations.LocationManager.Instance,
            TelephonyService => Telephony.TelephonyManager.Instance,
            _ => null,
        };
    }

    /// <summary>
    /// A request to start an activity, naming its class.
    /// </summary>
    public class Intent
    {
        /// <summary>
        /// The class of the activity to start.
        /// </summary>
        internal Type ActivityType { get; }

        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }
    }
}
