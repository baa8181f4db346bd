using System;
using System.Threading.Tasks;

using Android.Content;
using Android.Locations;
using Xamarin.Forms;

using CalroRa.Droid;
using CalroRa.Helpers;
using CalroRa.Interfaces;
using CalroRa.Models.DB;
using static CalroRa.Enums.Enum;

[assembly: Dependency(typeof(GPS))]
namespace CalroRa.Droid
{
    /// <summary>
    /// Tracks the device's position while started, through the location service's GPS provider, and
    /// queues each fix under the current activity, so the cache sync uploads them.
    /// </summary>
    public class GPS : Java.Lang.Object, IGPS, ILocationListener
    {
        private LocationManager locationManager;

        public event EventHandler GPSStarted;

        public Task StartGPS()
        {
            if (locationManager == null)
            {
                locationManager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
                locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
            }

            // Raised from the UI loop, after StartGPS has returned to its caller.
            Device.BeginInvokeOnMainThread(() => GPSStarted?.Invoke(this, EventArgs.Empty));

            return Task.CompletedTask;
        }

        public void StopGPS()
        {
            if (locationManager != null)
            {
                locationManager.RemoveUpdates(this);
                locationManager = null;
            }
        }

        /// <summary>
        /// A fix outside an activity has nothing to belong to and is dropped; a queued one is sent with the
        /// activity's other queued fixes.
        /// </summary>
        public async void OnLocationChanged(Location location)
        {
            if (App.CurrentActivity == null)
                return;

            new InboundGPSDTO
            {
                Latitude = location.Latitude,
                Longitude = location.Longitude,
                CreatedOn = DateTime.Now,
                ActivityRecId = App.CurrentActivity.ActivityRecId
            }.SaveInboundGPS();

            try
            {
                await App.AXLEService.SyncCache(DBType.InboundGPS, App.CurrentActivity.ActivityRecId);
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
        }
    }
}
