/*
 * Carries one action execution. It holds the activity, action and worker record ids, the odometer
 * and position, an optional tag with its origin, and notes. It also holds the original status
 * values, a referenced record, and an optional attachment sent as base64 text with its name and
 * document type.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;

namespace CalroRa.Models.DTOs
{
    public class ExecuteActionDTO : ExternalDeviceBaseDTO
    {
        public long SYTATIAActivityTableRefRecId { get; set; }
        public long SYTATIAActionRefRecId { get; set; }
        public long HcmWorkerRecId { get; set; }
        public double SYTATIAOdometer { get; set; }
        /// <summary>
        /// The submit time travels as text, so its format is set by whatever code fills it in.
        /// </summary>
        public string SYTATIAActionSubmittedDateTime { get; set; }
        public bool Process { get; set; }
        public long SYTATIAActivityLineLogisticsLineRefRecId { get; set; }
        public double SYTATIALatitude { get; set; }
        public double SYTATIALongitude { get; set; }
        public long SYTATIATag { get; set; }
        public String Notes { get; set; }
        public long SYTATIAOriginalStatus { get; set; }
        public String SYTATIAOriginalInventStatus { get; set; }
        public long RefTableId { get; set; }
        public long RefRecId { get; set; }
        public String SYTATIATagOrigin { get; set; }
        public String AttachmentName { get; set; }
        public String DocuTypeId { get; set; }
        public String SYTATIAImageBase64 { get; set; }
        public String FileName { get; set; }
    }
}
