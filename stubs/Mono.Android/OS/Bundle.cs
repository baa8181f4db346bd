// Part of the stand-in for Mono.Android: Android.OS.Bundle, the state an activity saves. Nothing is saved on this
// device, so activities get null.
namespace Android.OS
{
    /// <summary>
    /// Saved activity state.
    /// </summary>
    public sealed class Bundle
    {
    }
}
