/*
 * Returns a blind unload's activity, object types and license plate with a Success flag that is
 * set directly rather than derived from ErrorMsg.
 */
using CalroRa.Models.Tables;
using System;

namespace CalroRa.Models.DTOs
{
    public class BlindUnloadResultDTO
    {
        public SYTATIAActivity Activity { get; set; }

        public SYTATIAObjectTypeDTO ObjectType { get; set; }
        public SYTATIAObjectTypeDTO HandlingUnitObjectType { get; set; }
        public String LicensePlateId { get; set; }
        public bool Success { get; set; }
        public String ErrorMsg { get; set; }
    }
}
