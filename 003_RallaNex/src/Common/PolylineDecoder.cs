using System;
using System.Collections.Generic;
using RallaNex.Common.Models;

namespace RallaNex.Common
{
    /// <summary>
    /// Reads the encoded polyline format of map services: each coordinate is the difference from the
    /// previous one in units of 1e-5 degrees, zig-zag signed and written in 5-bit chunks offset by 63.
    /// </summary>
    public static class PolylineDecoder
    {
        public static List<LatLongDTO> Decode(String points)
        {
            List<LatLongDTO> result = new List<LatLongDTO>();
            int index = 0;
            int latitude = 0;
            int longitude = 0;

            while (index < points.Length)
            {
                latitude += ReadValue(points, ref index);
                longitude += ReadValue(points, ref index);
                result.Add(new LatLongDTO { Latitude = latitude / 1e5, Longitude = longitude / 1e5 });
            }

            return result;
        }

        private static int ReadValue(String points, ref int index)
        {
            int value = 0;
            int shift = 0;
            int chunk;

            // A chunk with 0x20 set is followed by another one of the same value.
            do
            {
                chunk = points[index++] - 63;
                value |= (chunk & 0x1f) << shift;
                shift += 5;
            }
            while (chunk >= 0x20);

            return (value & 1) != 0 ? ~(value >> 1) : value >> 1;
        }
    }
}
