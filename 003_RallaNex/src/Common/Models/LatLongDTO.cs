using System;

namespace RallaNex.Common.Models
{
    /// <summary>
    /// A point on the map in decimal degrees.
    /// </summary>
    public class LatLongDTO
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
