// Asks the directions service at the address given as first argument (else the public one) for the route through
// three points, then prints each subroute's points and the route's estimate. The second argument is the key.
using System;
using RallaNex;
using RallaNex.Common.Models;
using static System.FormattableString;

if (args.Length > 0)
{
    GoogleMapsDirection.BaseAddress = args[0];
}
string key = args.Length > 1 ? args[1] : "example";

LatLongDTO[] stops =
{
    new LatLongDTO { Latitude = 52.5200, Longitude = 13.4050 },
    new LatLongDTO { Latitude = 52.5100, Longitude = 13.3900 },
    new LatLongDTO { Latitude = 52.5000, Longitude = 13.3500 },
};

ExternalMapsLatLongResponse route = MapsDirection.GetRouteLatLongData(stops, "Google", key);
foreach (var subroute in route.LatLongDTOs)
{
    Console.WriteLine($"Subroute {subroute.Key}: {subroute.Value.Count} points");
    foreach (LatLongDTO point in subroute.Value)
    {
        Console.WriteLine(Invariant($"  {point.Latitude}, {point.Longitude}"));
    }
}

ExternalMapsEstimateResponse estimate = MapsDirection.GetEstimatedRouteData(stops, "Google", key);
Console.WriteLine($"Estimate: {estimate.Distance} m, {estimate.Duration} s");
