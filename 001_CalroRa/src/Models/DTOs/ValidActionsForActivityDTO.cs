using System;
using System.Collections.Generic;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply for the actions allowed next on an activity. The server answers with
    /// AvailableActions as a comma list of action RecIds; the service parses it into
    /// AvailableActionIds.
    /// </summary>
    public class ValidActionsForActivityDTO : ExternalDeviceBaseDTO
    {
        public long SYTATIAActivityTableRefRecId { get; set; }
        public long HcmWorkerRecId { get; set; }
        public String AvailableActions { get; set; }
        public List<long> AvailableActionIds { get; set; }
    }
}
