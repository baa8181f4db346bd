/*
 * Works like the activity collection outbound object but is tied to one activity line logistics
 * line, with the worker id, the submit time as text and the field list.
 */
using CalroRa.Models.Tables;
using System;
using System.Collections.Generic;

namespace CalroRa.Models.DTOs
{
    public class SYTATIAStopCollectionOutboundDTO : ExternalDeviceBaseDTO
    {
        public List<SYTATIAActivityCollectionDTO> CollectionData { get; set; }
        public long SYTATIAActivityLineLogisticsLineRefRecId { get; set; }
        public long SYTATIAHcmWorkerRefRecId { get; set; }
        public String SYTATIASubmittedDateTime { get; set; }
    }
}
