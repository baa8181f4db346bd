using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply for the asset (vehicle or trailer) currently used by an activity.
    /// </summary>
    public class RetrieveActiveAssetDTO : ExternalDeviceBaseDTO
    {
        public String SYTATIAActivityId { get; set; }
        public String SYTATIAAssetId { get; set; }
    }
}
