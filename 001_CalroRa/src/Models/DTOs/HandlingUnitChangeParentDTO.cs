/*
 * Names a handling unit by record id together with a license plate id, plus the inherited status
 * fields.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;

namespace CalroRa.Models.DTOs
{
    public class HandlingUnitChangeParentDTO : ExternalDeviceBaseDTO
    {
        public long SYTATIAHandlingUnitRefRecId { get; set; }
        public String WHSLicensePlateId { get; set; }
    }
}
