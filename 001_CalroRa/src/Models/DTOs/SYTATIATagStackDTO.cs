using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// One tag applied to a record (RefRecId), as listed by the tag stack entity.
    /// </summary>
    public class SYTATIATagStackDTO
    {
        public long RefRecId { get; set; }
        public String SYTATIATagOrigin { get; set; }
        public String SYTATIATag_SYTATIATagId { get; set; }
        public String SYTATIATag_SYTATIATagType { get; set; }
        public String Notes { get; set; }
    }
}
