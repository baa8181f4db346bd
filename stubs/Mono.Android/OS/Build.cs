// Part of the stand-in for Mono.Android: Android.OS.Build, what the device is.
namespace Android.OS
{
    public static class Build
    {
        /// <summary>
        /// The model name of the stand-in phone.
        /// </summary>
        public static string Model => "Stand-in phone";
    }
}
