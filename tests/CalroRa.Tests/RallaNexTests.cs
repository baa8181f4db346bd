/*
 * Hosts the Directions route in an in-process WebApplication on a port the system picks and points
 * GoogleMapsDirection.BaseAddress at it, so the MapsDirection calls in each test go over real HTTP
 * to that host. xUnit builds a new instance for each test, so each test gets its own host, which
 * Dispose stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroRa.Helpers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using RallaNex;
using RallaNex.Common;
using RallaNex.Common.Models;
using Xamarin.Forms.GoogleMaps;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// The route of an activity's stops (J24) from RallaNex against the Directions route of the server stand-in,
    /// hosted in-process on a free localhost port.
    /// </summary>
    public class RallaNexTests : IDisposable
    {
        readonly WebApplication server;

        public RallaNexTests()
        {
            var builder = WebApplication.CreateBuilder();
            // Port 0 asks for a free port; server.Urls reports the real one once the host has
            // started.
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            server = builder.Build();
            D365.Directions.Map(server);
            server.Start();
            // BaseAddress is static, so this redirects every later MapsDirection call in the
            // process.
            GoogleMapsDirection.BaseAddress = server.Urls.First();
        }

        public void Dispose() => server.StopAsync().Wait();

        /// <summary>
        /// Each stop lies 0.01 degree north and 0.02 degree west of the one before.
        /// </summary>
        static LatLongDTO[] Stops(int count) =>
            Enumerable.Range(0, count).Select(i => new LatLongDTO { Latitude = 52.5 + i * 0.01, Longitude = 13.4 - i * 0.02 }).ToArray();

        [Fact]
        public void RouteThroughTheStopsIsJoinedFromItsReducedSubroutes()
        {
            LatLongDTO[] stops = Stops(3);

            // As ActivityExecutionPage does.
            ExternalMapsLatLongResponse response = MapsDirection.GetRouteLatLongData(stops, "Google", "key");
            List<Position> positions = new List<Position>();
            // Keys number the subroutes; each subroute's reduced points are appended in the order
            // the keys are enumerated.
            foreach (int subroute in response.LatLongDTOs.Keys)
            {
                positions.AddRange(MapPositionReductionHelper.initiatePositionReduction(response.LatLongDTOs[subroute]));
            }

            // More points than stops shows the route follows a path between the stops, not just
            // the stops themselves.
            Assert.True(positions.Count > stops.Length);
            foreach (LatLongDTO stop in stops)
            {
                Assert.Contains(positions, p => Math.Abs(p.Latitude - stop.Latitude) < 1e-5 && Math.Abs(p.Longitude - stop.Longitude) < 1e-5);
            }
            // The joined route ends at the last stop, compared to 5 decimal places.
            Assert.Equal(stops[2].Latitude, positions.Last().Latitude, 5);

            ExternalMapsEstimateResponse estimate = MapsDirection.GetEstimatedRouteData(stops, "Google", "key");
            Assert.InRange(estimate.Distance, 3500, 3700);
            Assert.InRange(estimate.Duration, 250, 270);
        }

        [Fact]
        public void StopsBeyondTheWaypointLimitGoToTheNextSubroute()
        {
            // MaxWaypoints + 5 stops do not fit in one request, so a second subroute is needed.
            LatLongDTO[] stops = Stops(GoogleMapsDirection.MaxWaypoints + 5);

            ExternalMapsLatLongResponse response = MapsDirection.GetRouteLatLongData(stops, "Google", "key");

            Assert.Equal(new[] { 0, 1 }, response.LatLongDTOs.Keys);
            // The second subroute begins at stop MaxWaypoints + 1 and ends at the last stop.
            Assert.Equal(stops[GoogleMapsDirection.MaxWaypoints + 1].Latitude, response.LatLongDTOs[1].First().Latitude, 5);
            Assert.Equal(stops.Last().Latitude, response.LatLongDTOs[1].Last().Latitude, 5);
        }

        [Fact]
        public void AnErrorStatusThrows()
        {
            // An empty key makes the route answer with an error status, which comes back as
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => MapsDirection.GetRouteLatLongData(Stops(2), "Google", ""));
        }

        [Fact]
        public void PolylineIsDecodedInOrder()
        {
            // Latitudes and longitudes are checked separately, each in the order they were
            // encoded.
            List<LatLongDTO> points = PolylineDecoder.Decode("_p~iF~ps|U_ulLnnqC_mqNvxq`@");

            Assert.Equal(new[] { 38.5, 40.7, 43.252 }, points.Select(p => p.Latitude));
            Assert.Equal(new[] { -120.2, -120.95, -126.453 }, points.Select(p => p.Longitude));
        }
    }
}
