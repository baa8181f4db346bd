using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Tag that can be applied to an action; SYTATIATagAffectsStatus is a text flag.
    /// </summary>
    public class SYTATIATagDTO
    {
        public String SYTATIATagId { get; set; }
        public String Description { get; set; }
        public String SYTATIATagType { get; set; }
        public String SYTATIATagAffectsStatus { get; set; }
        public long TagRecId { get; set; }
    }
}
