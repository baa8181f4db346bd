// Stand-in for Polyline of Xamarin.Forms.GoogleMaps (assembly Xamarin.Forms.GoogleMaps), which is not served: a
// line through positions, as ActivityExecutionPage draws the route.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A line on the map through its positions, in order.
    /// </summary>
    public class Polyline
    {
        public IList<Position> Positions { get; } = new List<Position>();
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
    }
}
