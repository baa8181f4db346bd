// Stand-in for the Android entry of Xamarin.Forms.GoogleMaps (assembly Xamarin.Forms.GoogleMaps), which is not
// served: the call MainActivity makes. The parameters are plain objects so that no Android assembly is needed.
namespace Xamarin
{
    /// <summary>
    /// Connects the maps to the activity.
    /// </summary>
    public static class FormsGoogleMaps
    {
        /// <summary>
        /// Prepares the maps for the activity; no map renders here, so there is nothing to prepare.
        /// </summary>
        public static void Init(object activity, object bundle)
        {
        }
    }
}
