// Stand-in for the pins of Xamarin.Forms.GoogleMaps (assembly Xamarin.Forms.GoogleMaps), which is not served: a
// pin with the members ActivityExecutionPage sets, and the default marker icon in a colour.

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// The kind of a pin.
    /// </summary>
    public enum PinType
    {
        Place
    }

    /// <summary>
    /// A marked place on the map.
    /// </summary>
    public class Pin
    {
        public PinType Type { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }
        public Position Position { get; set; }
        public BitmapDescriptor Icon { get; set; }
    }

    /// <summary>
    /// The image of a pin: the default marker in a colour.
    /// </summary>
    public class BitmapDescriptor
    {
        internal BitmapDescriptor(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    /// <summary>
    /// Makes pin images.
    /// </summary>
    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor DefaultMarker(Color color)
        {
            return new BitmapDescriptor(color);
        }
    }
}
