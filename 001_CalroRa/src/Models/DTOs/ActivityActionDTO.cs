/*
 * Describes one activity action and stores it in the local generic object cache as JSON.
 */
using System;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using CalroRa.Enums;
using static CalroRa.Enums.Enum;

namespace CalroRa.Models.DTOs
{
    public class ActivityActionDTO
    {
        public long ActivityActionRecId { get; set; }
        public long ActivityLineLogisticsLineRecId { get; set; }
        public long ActivityTableRecId { get; set; }
        public String SYTATIAActionType { get; set; }

        /// <summary>
        /// Serializes every public property and files it under DBType.ActivityActionDB with the
        /// activity table record id; no date is passed.
        /// </summary>
        public GenericObjectCacheDB SaveActivityActionDB()
        {
            return GenericObjectCacheDB.SaveGenericObjectDB(JsonConvert.SerializeObject(this),
                DBType.ActivityActionDB,
                ActivityTableRecId);
        }
    }
}
