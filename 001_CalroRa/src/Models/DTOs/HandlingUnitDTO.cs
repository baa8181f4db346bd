/*
 * Describes one handling unit for display and selection. It holds the item, quantity, weight and
 * license plate, its order, destination address and position, its activity line and its parent
 * unit. Completion is read from the Complete text, and the address getters build display strings
 * from the destination fields.
 */
using System;

namespace CalroRa.Models.DTOs
{
    public class HandlingUnitDTO
    {
        public String Name { get; set; }
        public decimal Qty { get; set; }
        public decimal Weight { get; set; }
        public String ItemId { get; set; }
        public String UnitOfMeasure { get; set; }
        public String LicensePlateId { get; set; }

        public String LogisticsOrderId { get; set; }
        public long LogisticsTableRecId { get; set; }

        public String DestinationState { get; set; }
        public String DestinationCity { get; set; }
        public String DestinationZipCode { get; set; }
        public String DestinationStreet { get; set; }

        public String PositionId { get; set; }
        public String PreviousPositionId { get; set; }
        public String DestinationName { get; set; }
        public String Complete { get; set; }
        public bool Selected { get; set; }
        public String ActivityId { get; set; }
        public int ActivityLineSequence { get; set; }
        public long ActivityRecId { get; set; }
        public long ActivityLineRecId { get; set; }

        public String HandlingUnitNextActivity { get; set; }
        public int HandlingUnitNextSequence { get; set; }
        public String SYTATIATagOrigin { get; set; }
        public long HandlingUnitRecId { get; set; }
        public String CustName { get; set; }
        public int HandlingUnitTableId { get; set; }
        public String ParentHandlingUnitName { get; set; }
        public String ParentHandlingUnitLicensePlateId { get; set; }

        /// <summary>
        /// A System.Action delegate held on the item; nothing in this class invokes it.
        /// </summary>
        public Action SelectedAction { get; set; }

        /// <summary>
        /// Selectable and Completed are exact opposites: only Complete equal to "Yes" marks the
        /// unit done, so null or "No" stays selectable.
        /// </summary>
        public bool Selectable
        {
            get
            {
                return Complete != "Yes";
            }
        }

        public bool Completed
        {
            get
            {
                return Complete == "Yes";
            }
        }

        /// <summary>
        /// City "Springfield", state "IL" and zip "62701" give "Springfield, IL 62701". With no
        /// city the comma is dropped and the result starts with a space: " IL 62701".
        /// </summary>
        public String CityStatePostal
        {
            get
            {
                var city = "";
                if (!String.IsNullOrEmpty(DestinationCity))
                {
                    city = DestinationCity + ",";
                }
                return city + " " + DestinationState + " " + DestinationZipCode;
            }
        }

        /// <summary>
        /// The street, a space, then the line above, e.g. "1 Main St Springfield, IL 62701"; a null
        /// street leaves a leading space.
        /// </summary>
        public String AddressFull
        {
            get
            {
                return DestinationStreet + " " + CityStatePostal;
            }
        }
    }
}
