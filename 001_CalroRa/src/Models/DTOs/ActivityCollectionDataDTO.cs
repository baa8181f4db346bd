/*
 * Bundles the collected field values for one activity line with the worker and submit time, and
 * caches the bundle locally as JSON.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using static CalroRa.Enums.Enum;

namespace CalroRa.Models.DTOs
{
    public class ActivityCollectionDataDTO
    {
        public List<SYTATIAActivityCollectionDTO> CollectionData { get; set; }
        public long ActivityTableRefRecId { get; set; }
        public long ActivityLineLogisticsLineRefRecId { get; set; }
        public long WorkerRefRecId { get; set; }
        public String SubmittedDateTime { get; set; }

        /// <summary>
        /// The nested CollectionData list is serialized with it, and the cache entry is tied to
        /// ActivityTableRefRecId, not the line id.
        /// </summary>
        public GenericObjectCacheDB SaveActivityCollectionDataDB()
        {
            return GenericObjectCacheDB.SaveGenericObjectDB(JsonConvert.SerializeObject(this),
                DBType.ActivityCollectionDataDB,
                ActivityTableRefRecId);
        }
    }
}
