/*
 * Declares operations that take an array of coordinates and a key string and return route
 * estimates, route coordinates or a direction URL.
 */
using System;
using RallaNex.Common;
using RallaNex.Common.Models;

namespace RallaNex
{
    public interface IMapsDirection
    {
        ExternalMapsEstimateResponse GetEstimatedRouteData(LatLongDTO[] latLongDTOs, String key);

        ExternalMapsLatLongResponse GetRouteLatLongData(LatLongDTO[] latLongDTOs, String key);

        String BuildDirectionUrl(LatLongDTO[] latLongDTOs, String key);
   }
}
