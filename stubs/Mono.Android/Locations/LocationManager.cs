// Part of the stand-in for Mono.Android: Android.Locations, the location service. Its provider is the device's `gps`
// command (DeviceHost.SetLocation), whose fixes reach the listeners that asked for updates.
using System.Collections.Generic;
using System.Linq;

namespace Android.Locations
{
    /// <summary>
    /// The location service, got from a context's GetSystemService(Context.LocationService).
    /// </summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        internal static LocationManager Instance { get; } = new LocationManager();

        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        /// <summary>
        /// Sends each fix of the provider to the listener, on the main thread, until RemoveUpdates; the device reports
        /// every fix, whatever the minimum time and distance.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTimeMs, float minDistanceM, ILocationListener listener)
        {
            if (!listeners.Contains(listener))
                listeners.Add(listener);
        }

        public void RemoveUpdates(ILocationListener listener) => listeners.Remove(listener);

        /// <summary>
        /// Hands a fix of the device to the listeners; called on the main thread.
        /// </summary>
        internal void Report(Location location)
        {
            foreach (var listener in listeners.ToList())
                listener.OnLocationChanged(location);
        }
    }

    /// <summary>
    /// A position fix.
    /// </summary>
    public class Location : Java.Lang.Object
    {
        public double Latitude { get; internal set; }

        public double Longitude { get; internal set; }
    }

    /// <summary>
    /// Receives the fixes of a provider it asked the LocationManager for.
    /// </summary>
    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
    }
}
