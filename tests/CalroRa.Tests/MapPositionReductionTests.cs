/*
 * Checks MapPositionReductionHelper.initiatePositionReduction on points set a given number of
 * metres apart along one meridian, so which points survive follows from simple distances.
 */
using System.Collections.Generic;
using System.Linq;
using CalroRa.Helpers;
using RallaNex.Common.Models;
using Xunit;

namespace CalroRa.Tests
{
    public class MapPositionReductionTests
    {
        /// <summary>
        /// Points a given number of metres north of 52.5, 13.4 (one metre is about 1/111195 degree).
        /// </summary>
        static List<LatLongDTO> North(params double[] metres) =>
            metres.Select(m => new LatLongDTO { Latitude = 52.5 + m / 111195, Longitude = 13.4 }).ToList();

        [Fact]
        public void PointCloserThanTheMinimumToTheLastKeptIsDropped()
        {
            // From 0, points 10 and 20 are dropped and 30 is kept, so the minimum lies above 20 m
            // and at most 30 m; 40 is 10 m from 30 and dropped, and 100 is kept.
            var kept = MapPositionReductionHelper.initiatePositionReduction(North(0, 10, 20, 30, 40, 100));

            // Multiplying the latitude offset by 111195 and rounding gives back the metres.
            Assert.Equal(new[] { 0.0, 30, 100 }, kept.Select(p => System.Math.Round((p.Latitude - 52.5) * 111195)));
        }

        [Fact]
        public void FirstAndLastAreAlwaysKept()
        {
            // Two points only 5 m apart both stay, though that is under the minimum, and a single
            // point stays alone.
            Assert.Equal(2, MapPositionReductionHelper.initiatePositionReduction(North(0, 5)).Count());
            Assert.Single(MapPositionReductionHelper.initiatePositionReduction(North(0)));
        }
    }
}
