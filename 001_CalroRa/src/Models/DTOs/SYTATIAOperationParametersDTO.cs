/*
 * Holds an operation's default object types for logistics orders, lines and handling units, each
 * as a text id paired with a record id.
 */
using CalroRa.Models.Tables;
using System;

namespace CalroRa.Models.DTOs
{
    public class SYTATIAOperationParametersDTO
    {
        public String OperationID { get; set; }
        public String ObjectTypeLOId { get; set; }
        public long SYTATIADefaultLogisticsOrderObjectType { get; set; }
        public String ObjectTypeLOLId { get; set; }
        public long SYTATIADefaultLogisticsLineObjectType { get; set; }
        public String ObjectTypeHUId { get; set; }
        public long SYTATIADefaultHandlingUnitObjectType { get; set; }
    }
}
