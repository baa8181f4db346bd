namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply for printing the labels of every handling unit of a logistics order.
    /// </summary>
    public class PrintLogisticsOrderHandlingUnitLabelsDTO : ExternalDeviceBaseDTO
    {
        public long LogisticsTableRefRecId { get; set; }
        public long HcmWorkerRecId { get; set; }
    }
}
