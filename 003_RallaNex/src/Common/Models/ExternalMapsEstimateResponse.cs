using System;

namespace RallaNex.Common.Models
{
    /// <summary>
    /// Length and travel time of a whole route, summed over its legs.
    /// </summary>
    public class ExternalMapsEstimateResponse
    {
        /// <summary>
        /// Distance in metres.
        /// </summary>
        public long Distance { get; set; }

        /// <summary>
        /// Duration in seconds.
        /// </summary>
        public long Duration { get; set; }
    }
}
