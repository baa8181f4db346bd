/*
 * Carries a blind unload: the activity, object type and handling unit object type, the license
 * plate, worker and logistics order, and the submit time as text, plus the inherited status
 * fields.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;

namespace CalroRa.Models.DTOs
{
    public class ExecuteBlindUnloadDTO : ExternalDeviceBaseDTO
    {
        public long ActivityTableRecId { get; set; }
        public long ObjectTypeRecId { get; set; }
        public String LicensePlateId { get; set; }
        public String ActionSubmittedDateTime { get; set; }
        public long HcmWorkerRecId { get; set; }
        public long LogisticsTableRecId { get; set; }
        public long HandlingUnitObjectTypeRecId { get; set; }
    }
}
