// Part of the stand-in for Mono.Android: the Android.Content.PM enums of the manifest and of permission results.
using System;

namespace Android.Content.PM
{
    /// <summary>
    /// Configuration changes an activity handles itself instead of being recreated.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }

    /// <summary>
    /// The answer to a permission request.
    /// </summary>
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
