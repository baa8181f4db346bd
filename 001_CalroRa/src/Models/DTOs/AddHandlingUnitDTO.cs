/*
 * Carries the data for adding a handling unit. This covers the worker and logistics order, the
 * unit's item, license plate, quantity, weight and unit of measure, its activity and sequence, and
 * its origin and destination addresses.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Inherits the shared status and version fields; HasError reads the inherited SYTATIAHasError
    /// text.
    /// </summary>
    public class AddHandlingUnitDTO : ExternalDeviceBaseDTO
    {
        public long HcmWorker { get; set; }
        public long LogisticsTableRefRecId { get; set; }
        public String LogisticsId { get; set; }
        public String OrderReferenceId { get; set; }
        public String CustomerName { get; set; }
        public String HandlingUnitItemId { get; set; }
        public String HandlingUnitLicensePlateId { get; set; }
        public String HandlingUnitName { get; set; }
        /// <summary>
        /// Quantity and weight are decimal, so fractional amounts keep exact base-10 values.
        /// </summary>
        public decimal HandlingUnitQty { get; set; }
        public String HandlingUnitUOM { get; set; }
        public decimal HandlingUnitWeight { get; set; }
        public String HandlingUnitActivityId { get; set; }
        public long HandlingUnitActivity { get; set; }
        public long HandlingUnitActivityLine { get; set; }
        public int HandlingUnitSequence { get; set; }
        public String HandlingUnitLocation { get; set; }
        public long HandlingUnitRecId { get; set; }
        public int HandlingUnitTableId { get; set; }
        /// <summary>
        /// Origin and destination addresses are separate text fields with no combined form here,
        /// unlike HandlingUnitDTO.
        /// </summary>
        public String OriginStreet { get; set; }
        public String OriginState { get; set; }
        public String OriginCity { get; set; }
        public String OriginZipCode { get; set; }
        public String OriginName { get; set; }
        public String DestinationStreet { get; set; }
        public String DestinationState { get; set; }
        public String DestinationCity { get; set; }
        public String DestinationZipCode { get; set; }
        public String DestinationName { get; set; }
        public String SuggestedPosition { get; set; }
    }
}
