/*
 * Sends each request to the maps provider named by the caller, creating a new provider object per
 * call. The stops and key pass through unchanged, and the result comes straight from the provider.
 */
using System;
using RallaNex.Common.Models;

namespace RallaNex
{
    /// <summary>
    /// Directions from the provider named by the caller; "Google" is the one provider.
    /// </summary>
    public static class MapsDirection
    {
        public static ExternalMapsLatLongResponse GetRouteLatLongData(LatLongDTO[] latLongDTOs, String provider, String key)
        {
            return GetProvider(provider).GetRouteLatLongData(latLongDTOs, key);
        }

        public static ExternalMapsEstimateResponse GetEstimatedRouteData(LatLongDTO[] latLongDTOs, String provider, String key)
        {
            return GetProvider(provider).GetEstimatedRouteData(latLongDTOs, key);
        }

        private static IMapsDirection GetProvider(String provider)
        {
            // The match is exact and case-sensitive, so "google" or null falls through to the
            // ArgumentException.
            if (provider == "Google")
            {
                return new GoogleMapsDirection();
            }

            throw new ArgumentException($"Unknown maps provider '{provider}'.", nameof(provider));
        }
    }
}
