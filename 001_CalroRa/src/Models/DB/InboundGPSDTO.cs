/*
 * Holds one GPS fix tied to an activity and caches it locally as JSON through
 * GenericObjectCacheDB, filed by type, activity record id and the fix time.
 */
using System;
using Newtonsoft.Json;
using CalroRa.Enums;
using CalroRa.Models.Tables;
using static CalroRa.Enums.Enum;

namespace CalroRa.Models.DB
{
    public class InboundGPSDTO
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime CreatedOn { get; set; }
        public double Speed { get; set; }

        /// <summary>
        /// Latitude then longitude, separated by a space: 45.5 and -122.6 give "45.5 -122.6".
        /// </summary>
        public String LatLong
        {
            get
            {
                return String.Format("{0} {1}", Latitude, Longitude);
            }
        }

        public long ActivityRecId { get; set; }

        public GenericObjectCacheDB SaveInboundGPS()
        {
            return GenericObjectCacheDB.SaveGenericObjectDB(JsonConvert.SerializeObject(this),
                DBType.InboundGPS,
                this.ActivityRecId,
                this.CreatedOn);
        }
    }
}
