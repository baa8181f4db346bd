namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply for printing the label of one handling unit.
    /// </summary>
    public class PrintHandlingUnitLabelDTO : ExternalDeviceBaseDTO
    {
        public long HandlingUnitRecId { get; set; }
        public long HcmWorkerRecId { get; set; }
    }
}
