// Part of the stand-in for Mono.Android: Android.Telephony.TelephonyManager, the phone's mobile network.
namespace Android.Telephony
{
    /// <summary>
    /// The telephony service, got from a context's GetSystemService(Context.TelephonyService).
    /// </summary>
    public class TelephonyManager : Java.Lang.Object
    {
        internal static TelephonyManager Instance { get; } = new TelephonyManager();

        /// <summary>
        /// The name of the operator the stand-in phone is registered with.
        /// </summary>
        public string NetworkOperatorName => "Stand-in network";
    }
}
