using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using RallaNex.Common;
using RallaNex.Common.Models;

namespace RallaNex
{
    /// <summary>
    /// Driving directions from the Google Directions web service. Stops beyond what one request
    /// takes are fetched as further subroutes, each starting at the stop where the one before it
    /// ended.
    /// </summary>
    public class GoogleMapsDirection : IMapsDirection
    {
        /// <summary>
        /// Stops one request takes between its origin and its destination.
        /// </summary>
        public const int MaxWaypoints = 25;

        /// <summary>
        /// Address of the Directions service, without its path.
        /// </summary>
        public static String BaseAddress { get; set; } = "https://maps.googleapis.com";

        private static readonly HttpClient client = new HttpClient();

        public String BuildDirectionUrl(LatLongDTO[] latLongDTOs, String key)
        {
            String url = $"{BaseAddress.TrimEnd('/')}/maps/api/directions/json?origin={Format(latLongDTOs.First())}&destination={Format(latLongDTOs.Last())}";

            if (latLongDTOs.Length > 2)
            {
                url += "&waypoints=" + Uri.EscapeDataString(String.Join("|", latLongDTOs.Skip(1).Take(latLongDTOs.Length - 2).Select(Format)));
            }

            return url + "&key=" + Uri.EscapeDataString(key);
        }

        public ExternalMapsLatLongResponse GetRouteLatLongData(LatLongDTO[] latLongDTOs, String key)
        {
            ExternalMapsLatLongResponse response = new ExternalMapsLatLongResponse();
            List<JToken> routes = GetRoutes(latLongDTOs, key);

            for (int subroute = 0; subroute < routes.Count; subroute++)
            {
                List<LatLongDTO> points = new List<LatLongDTO>();

                foreach (JToken step in routes[subroute].SelectTokens("legs[*].steps[*]"))
                {
                    // Each step starts at the point where the one before it ended, so that point is
                    // taken once.
                    points.AddRange(PolylineDecoder.Decode((String)step["polyline"]["points"]).Skip(points.Count == 0 ? 0 : 1));
                }

                response.LatLongDTOs[subroute] = points;
            }

            return response;
        }

        public ExternalMapsEstimateResponse GetEstimatedRouteData(LatLongDTO[] latLongDTOs, String key)
        {
            ExternalMapsEstimateResponse response = new ExternalMapsEstimateResponse();

            foreach (JToken leg in GetRoutes(latLongDTOs, key).SelectMany(r => r["legs"]))
            {
                response.Distance += (long)leg["distance"]["value"];
                response.Duration += (long)leg["duration"]["value"];
            }

            return response;
        }

        /// <summary>
        /// Requests each subroute in travel order and gives its first route; any status but OK
        /// throws with the service's status and message.
        /// </summary>
        private List<JToken> GetRoutes(LatLongDTO[] latLongDTOs, String key)
        {
            List<JToken> routes = new List<JToken>();

            for (int start = 0; start < latLongDTOs.Length - 1; start += MaxWaypoints + 1)
            {
                LatLongDTO[] stops = latLongDTOs.Skip(start).Take(MaxWaypoints + 2).ToArray();
                JObject result = JObject.Parse(client.GetStringAsync(BuildDirectionUrl(stops, key)).GetAwaiter().GetResult());

                if ((String)result["status"] != "OK")
                {
                    throw new InvalidOperationException($"Directions {result["status"]}: {result["error_message"]}");
                }

                routes.Add(result["routes"][0]);
            }

            return routes;
        }

        private static String Format(LatLongDTO latLongDTO)
        {
            return latLongDTO.Latitude.ToString(CultureInfo.InvariantCulture) + "," + latLongDTO.Longitude.ToString(CultureInfo.InvariantCulture);
        }
    }
}
