/*
 * Holds a license plate id and the logistics order and facility record ids, plus the inherited
 * status and next-activity fields.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;

namespace CalroRa.Models.DTOs
{
    public class SYTATIARetrieveDemandNextActivityDTO : ExternalDeviceBaseDTO
    {
        public String LicensePlateId { get; set; }
        public long SYTATIALogisticsTableRecId { get; set; }
        public long SYTATIAFacilityRecId { get; set; }
    }
}
