using System;
using System.Threading.Tasks;

using Android;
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
    /// Tracks the device's position while started and queues each fix under the current activity, so
    /// the cache sync uploads them.
    /// </summary>
    public class GPS : IGPS
    {
        private bool started;

        public event EventHandler GPSStarted;

        public Task StartGPS()
        {
            if (!started)
            {
                started = true;
                DeviceHost.LocationChanged += OnLocationChanged;
            }

            // Raised from the UI loop, after StartGPS has returned to its caller.
            Device.BeginInvokeOnMainThread(() => GPSStarted?.Invoke(this, EventArgs.Empty));

            return Task.CompletedTask;
        }

        public void StopGPS()
        {
            if (started)
            {
                started = false;
                DeviceHost.LocationChanged -= OnLocationChanged;
            }
        }

        /// <summary>
        /// A fix outside an activity has nothing to belong to and is dropped; a queued one is sent with the
        /// activity's other queued fixes.
        /// </summary>
        private async void OnLocationChanged(double latitude, double longitude)
        {
            if (App.CurrentActivity == null)
                return;

            new InboundGPSDTO
            {
                Latitude = latitude,
                Longitude = longitude,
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
