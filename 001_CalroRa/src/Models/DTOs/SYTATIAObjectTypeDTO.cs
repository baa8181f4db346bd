/*
 * Describes one logistics object type: its type, parent and category text, its record id and a
 * description.
 */
using CalroRa.Models.Tables;
using System;

namespace CalroRa.Models.DTOs
{
    public class SYTATIAObjectTypeDTO
    {
        public String LogisticsType { get; set; }
        public String LogisticsTypeParent { get; set; }
        public String LogisticsTypeCategory { get; set; }
        public long LogisticsTypeRecId { get; set; }
        public String Description { get; set; }
    }
}
