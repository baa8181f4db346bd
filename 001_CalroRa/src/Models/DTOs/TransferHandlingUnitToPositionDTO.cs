using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply for moving a handling unit (by license plate) to a position or asset;
    /// TransferOperation names the kind of move, e.g. "Load", "Unload" or "Locate".
    /// </summary>
    public class TransferHandlingUnitToPositionDTO : ExternalDeviceBaseDTO
    {
        public String WHSLicensePlateId { get; set; }
        public long SYTATIALogisticsTableRefRecId { get; set; }
        public String SYTATIAAssetId { get; set; }
        public String SYTATIAPositionId { get; set; }
        public String TransferOperation { get; set; }
        public long SYTATIAFacilityRefRecId { get; set; }
        public long HcmWorkerRecId { get; set; }
    }
}
