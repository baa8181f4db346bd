using System;
using System.Collections.Generic;
using RallaNex.Common.Models;
using Xamarin.Forms.GoogleMaps;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Thins the points of a route before it is drawn: a point closer than MinimumDistance to the
    /// last kept point is dropped, while the first and the last point are always kept.
    /// </summary>
    public static class MapPositionReductionHelper
    {
        /// <summary>
        /// Distance in metres a point must have from the last kept point to be kept.
        /// </summary>
        public const double MinimumDistance = 25;

        public static IEnumerable<Position> initiatePositionReduction(List<LatLongDTO> latLongDTOs)
        {
            List<Position> positions = new List<Position>();

            for (int i = 0; i < latLongDTOs.Count; i++)
            {
                Position position = new Position(latLongDTOs[i].Latitude, latLongDTOs[i].Longitude);

                if (i == 0 || i == latLongDTOs.Count - 1 || Distance(positions[positions.Count - 1], position) >= MinimumDistance)
                {
                    positions.Add(position);
                }
            }

            return positions;
        }

        /// <summary>
        /// Great-circle distance in metres.
        /// </summary>
        private static double Distance(Position from, Position to)
        {
            double dLat = (to.Latitude - from.Latitude) * Math.PI / 180;
            double dLong = (to.Longitude - from.Longitude) * Math.PI / 180;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(from.Latitude * Math.PI / 180) * Math.Cos(to.Latitude * Math.PI / 180) * Math.Pow(Math.Sin(dLong / 2), 2);

            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }
    }
}
