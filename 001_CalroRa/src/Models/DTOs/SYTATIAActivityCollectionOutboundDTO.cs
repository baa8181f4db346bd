/*
 * Sends the collected field list for a whole activity with the worker id and the submit time as
 * text, plus the inherited status fields.
 */
using CalroRa.Models.Tables;
using System;
using System.Collections.Generic;

namespace CalroRa.Models.DTOs
{
    public class SYTATIAActivityCollectionOutboundDTO : ExternalDeviceBaseDTO
    {
        public List<SYTATIAActivityCollectionDTO> CollectionData { get; set; }
        public long SYTATIAActivityTableRefRecId { get; set; }
        public long SYTATIAHcmWorkerRefRecId { get; set; }
        public String SYTATIASubmittedDateTime { get; set; }
    }
}
