/*
 * Holds an inspection of a handling unit and caches it locally as JSON. It carries the inspection
 * type, a list of per-code results with comments and chosen options, the activity, unit and worker
 * ids, and the submit time.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using static CalroRa.Enums.Enum;

namespace CalroRa.Models.DTOs
{
    public class SYTATIAInspectionDetailsDTO
    {
        public String SYTATIAInspectionCode { get; set; }
        public String SYTATIAComment { get; set; }
        public String SYTATIAInspectionCodeOptionValue { get; set; }
    }

    public class InspectionDTO : ExternalDeviceBaseDTO
    {
        public String InspectionTypeId { get; set; }
        public List<SYTATIAInspectionDetailsDTO> InspectionDetails { get; set; }
        public long ActivityTableRefRecId { get; set; }
        public long HandlingUnitRefRecId { get; set; }
        public long WorkerRefRecId { get; set; }
        public String SubmittedDateTime { get; set; }

        /// <summary>
        /// The cache entry is tied to the activity record id, not the handling unit id.
        /// </summary>
        public GenericObjectCacheDB SaveInspectionDB()
        {
            return GenericObjectCacheDB.SaveGenericObjectDB(JsonConvert.SerializeObject(this),
                DBType.InspectionDB,
                ActivityTableRefRecId);
        }
    }
}
