// Stand-in for the Google Directions web service (GET /maps/api/directions/json on maps.googleapis.com), which
// RallaNex calls for the route through an activity's stops. There are no roads here: each leg goes straight from one
// given point to the next, its distance is the great-circle distance, its duration that distance at a fixed average
// speed, and its one step carries an encoded polyline through points spaced evenly along the way.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace D365
{
    /// <summary>
    /// The Directions route of the server stand-in.
    /// </summary>
    public static class Directions
    {
        /// <summary>
        /// Average driving speed in metres per second (50 km/h).
        /// </summary>
        const double Speed = 50 / 3.6;

        /// <summary>
        /// Equal stretches each leg's polyline is cut into.
        /// </summary>
        const int Stretches = 8;

        /// <summary>
        /// Points one request takes between origin and destination, as the real service.
        /// </summary>
        const int MaxWaypoints = 25;

        public static void Map(WebApplication app)
        {
            app.MapGet("/maps/api/directions/json", (HttpRequest request) => Results.Json(Route(request.Query)));
        }

        /// <summary>
        /// Answers origin, destination, waypoints ("lat,lng" separated by '|') and key with one route whose legs
        /// join each point to the next; a problem is answered with the service's status and an error message.
        /// </summary>
        static object Route(IQueryCollection query)
        {
            if (query["key"].ToString() == "")
            {
                return Error("REQUEST_DENIED", "You must use an API key to authenticate each request.");
            }
            if (query["origin"].ToString() == "" || query["destination"].ToString() == "")
            {
                return Error("INVALID_REQUEST", "Origin and destination are required.");
            }

            List<string> given = new List<string> { query["origin"].ToString() };
            if (query["waypoints"].ToString() != "")
            {
                given.AddRange(query["waypoints"].ToString().Split('|'));
            }
            given.Add(query["destination"].ToString());

            if (given.Count - 2 > MaxWaypoints)
            {
                return Error("MAX_WAYPOINTS_EXCEEDED", $"At most {MaxWaypoints} waypoints are allowed.");
            }

            List<double[]> points = new List<double[]>();
            foreach (string text in given)
            {
                string[] parts = text.Split(',');
                if (parts.Length != 2
                    || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                    || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double lng)
                    || Math.Abs(lat) > 90 || Math.Abs(lng) > 180)
                {
                    return Error("NOT_FOUND", $"'{text}' is not a latitude,longitude pair.");
                }
                points.Add(new[] { lat, lng });
            }

            List<object> legs = new List<object>();
            List<double[]> path = new List<double[]> { points[0] };
            for (int i = 1; i < points.Count; i++)
            {
                double[] from = points[i - 1], to = points[i];
                List<double[]> way = Enumerable.Range(0, Stretches + 1)
                    .Select(s => new[] { from[0] + (to[0] - from[0]) * s / Stretches, from[1] + (to[1] - from[1]) * s / Stretches })
                    .ToList();
                path.AddRange(way.Skip(1));

                long distance = (long)Math.Round(Haversine(from, to));
                object start = new { lat = from[0], lng = from[1] }, end = new { lat = to[0], lng = to[1] };
                object length = new { value = distance }, time = new { value = (long)Math.Round(distance / Speed) };
                legs.Add(new
                {
                    start_location = start, end_location = end, distance = length, duration = time,
                    steps = new[] { new { start_location = start, end_location = end, distance = length, duration = time, polyline = new { points = Encode(way) }, travel_mode = "DRIVING" } }
                });
            }

            return new { status = "OK", routes = new[] { new { legs, overview_polyline = new { points = Encode(path) } } } };
        }

        static object Error(string status, string message)
        {
            return new { status, error_message = message, routes = new object[0] };
        }

        /// <summary>
        /// Great-circle distance in metres.
        /// </summary>
        static double Haversine(double[] from, double[] to)
        {
            double dLat = (to[0] - from[0]) * Math.PI / 180, dLng = (to[1] - from[1]) * Math.PI / 180;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(from[0] * Math.PI / 180) * Math.Cos(to[0] * Math.PI / 180) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// The encoded polyline format: each coordinate in units of 1e-5 degrees as the difference from the previous
        /// one, zig-zag signed, written in 5-bit chunks (0x20 set on all but the last) offset by 63.
        /// </summary>
        static string Encode(List<double[]> points)
        {
            StringBuilder text = new StringBuilder();
            long lastLat = 0, lastLng = 0;
            foreach (double[] point in points)
            {
                long lat = (long)Math.Round(point[0] * 1e5), lng = (long)Math.Round(point[1] * 1e5);
                foreach (long delta in new[] { lat - lastLat, lng - lastLng })
                {
                    long value = delta < 0 ? ~(delta << 1) : delta << 1;
                    while (value >= 0x20)
                    {
                        text.Append((char)((0x20 | (value & 0x1f)) + 63));
                        value >>= 5;
                    }
                    text.Append((char)(value + 63));
                }
                lastLat = lat;
                lastLng = lng;
            }
            return text.ToString();
        }
    }
}
