using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply for completing one task of an activity, keyed like SYTATIATask by
    /// activity, logistics order and task ids.
    /// </summary>
    public class TasksDTO : ExternalDeviceBaseDTO
    {
        public String SYTATIAActivityID { get; set; }
        public String SYTATIALogisticsId { get; set; }
        public String SYTATIATaskId { get; set; }
        public long HcmWorkerRecId { get; set; }
    }
}
