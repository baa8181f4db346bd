using Android.Content;
using Android.OS;
using Android.Telephony;

using CalroRa.Droid;
using CalroRa.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(DeviceInfo))]
namespace CalroRa.Droid
{
    public class DeviceInfo : IDeviceInfo
    {
        public string GetDeviceName()
        {
            return Build.Model;
        }

        /// <summary>
        /// Empty when the device has no mobile network, as on a Wi-Fi only device.
        /// </summary>
        public string GetCarrierName()
        {
            return ((TelephonyManager)Android.App.Application.Context.GetSystemService(Context.TelephonyService)).NetworkOperatorName;
        }
    }
}
