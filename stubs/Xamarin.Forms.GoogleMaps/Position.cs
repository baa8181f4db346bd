// Stand-in for Position and MapSpan of Xamarin.Forms.GoogleMaps (assembly Xamarin.Forms.GoogleMaps), which is not
// served: a point in degrees, and the region that frames a set of points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A point on the earth in degrees.
    /// </summary>
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    /// <summary>
    /// A region of the map: its centre and its height and width in degrees.
    /// </summary>
    public class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        /// <summary>
        /// Gets the smallest region holding all the positions.
        /// </summary>
        public static MapSpan FromPositions(IEnumerable<Position> positions)
        {
            var list = positions?.ToList() ?? throw new ArgumentNullException(nameof(positions));
            if (list.Count == 0)
                throw new ArgumentException("No position to frame.", nameof(positions));
            double south = list.Min(p => p.Latitude), north = list.Max(p => p.Latitude);
            double west = list.Min(p => p.Longitude), east = list.Max(p => p.Longitude);
            return new MapSpan(new Position((south + north) / 2, (west + east) / 2), north - south, east - west);
        }
    }
}
