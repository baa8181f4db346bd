using System;

using CalroRa.Droid;
using CalroRa.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(DeviceInfo))]
namespace CalroRa.Droid
{
    public class DeviceInfo : IDeviceInfo
    {
        public string GetDeviceName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Empty when the device has no mobile network, as on a Wi-Fi only device.
        /// </summary>
        public string GetCarrierName()
        {
            return string.Empty;
        }
    }
}
