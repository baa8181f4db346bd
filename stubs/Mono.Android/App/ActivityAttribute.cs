// Part of the stand-in for Mono.Android: the [Activity] attribute that declares an activity in the manifest.
// The device starts the class marked MainLauncher and honours NoHistory.
using System;
using Android.Content.PM;

namespace Android.App
{
    /// <summary>
    /// Declares an activity and how it is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        /// <summary>
        /// Whether the launcher starts this activity.
        /// </summary>
        public bool MainLauncher { get; set; }

        public string Theme { get; set; }

        public string Icon { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        /// <summary>
        /// Whether the activity is finished as soon as it starts another one, so back never returns to it.
        /// </summary>
        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    /// <summary>
    /// The result code an activity returns to its caller.
    /// </summary>
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }
}
