/*
 * Flat SQLite row tying one handling unit to one activity line, carrying its logistics order and
 * line ids, destination address and the next activity and sequence for the unit. Completed turns
 * the stored Complete text into a boolean.
 */
using SQLite;

using System;

namespace CalroRa.Models.Tables
{
    public class SYTATIAActivityHandlingUnit
    {
        /// <summary>
        /// The Guid key is not generated here, so every row left at the default Guid.Empty shares
        /// one key value and a second such insert collides.
        /// </summary>
        [PrimaryKey]
        public Guid Id { get; set; }
        public long ActivityTableRecId { get; set; }
        public string ActivityId { get; set; }
        public long ActivityLineLogisticsLineRecId { get; set; }
        public long SYTATIALogisticsLineRecId { get; set; }
        public string ItemId { get; set; }
        public string CustName { get; set; }
        public string ActivityName { get; set; }
        public int Qty { get; set; }
        public string HandlingUnitName { get; set; }
        public string CustAccount { get; set; }
        public string LogisticsOrderId { get; set; }
        public string ReferenceId2 { get; set; }
        public decimal Weight { get; set; }
        public string ReferenceId1 { get; set; }
        public string LicensePlateId { get; set; }
        public string LocationName { get; set; }
        public long LogisticsTableRecId { get; set; }
        public string Complete { get; set; }
        public int ActivityLineSequence { get; set; }
        public string DestinationState { get; set; }
        public string DestinationCity { get; set; }
        public string DestinationZipCode { get; set; }
        public string DestinationStreet { get; set; }
        public string DestinationName { get; set; }
        public string HandlingUnitNextActivity { get; set; }
        public int HandlingUnitNextSequence { get; set; }
        public long LogisticsPostalAddress { get; set; }
        public long HandlingUnitRecId { get; set; }

        /// <summary>
        /// True only for the exact string "Yes"; null, "No" or "yes" all give false.
        /// </summary>
        public bool Completed => Complete == "Yes";
    }
}
