using System;
using System.Collections.Generic;

namespace RallaNex.Common.Models
{
    /// <summary>
    /// The points of a route. A route with more stops than one request allows is fetched in
    /// subroutes; each subroute number, counted from 0 in travel order, holds its points in order.
    /// </summary>
    public class ExternalMapsLatLongResponse
    {
        public SortedDictionary<int, List<LatLongDTO>> LatLongDTOs { get; } = new SortedDictionary<int, List<LatLongDTO>>();
    }
}
