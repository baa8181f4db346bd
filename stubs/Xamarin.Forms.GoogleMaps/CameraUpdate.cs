// Stand-in for the camera updates of Xamarin.Forms.GoogleMaps (assembly Xamarin.Forms.GoogleMaps), which is not
// served: where the camera looks and how close.
namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A camera position: the point looked at and the zoom level.
    /// </summary>
    public class CameraUpdate
    {
        internal CameraUpdate(Position position, double zoom)
        {
            Position = position;
            Zoom = zoom;
        }

        public Position Position { get; }
        public double Zoom { get; }
    }

    /// <summary>
    /// Makes camera updates.
    /// </summary>
    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPositionZoom(Position position, double zoom)
        {
            return new CameraUpdate(position, zoom);
        }
    }
}
