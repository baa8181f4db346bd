using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply for a scanned demand: either an order (IsOrder) or a handling unit with
    /// its order, destination, activity and suggested position.
    /// </summary>
    public class RequestSuggestedPositionDTO : ExternalDeviceBaseDTO
    {
        public String SYTATIAExternalDemandId { get; set; }
        public long HcmWorkerRecId { get; set; }
        public bool IsOrder { get; set; }
        public String SuggestedPosition { get; set; }
        public String HandlingUnitName { get; set; }
        public String HandlingUnitItemId { get; set; }
        public String HandlingUnitLicensePlateId { get; set; }
        public decimal HandlingUnitQty { get; set; }
        public String HandlingUnitUOM { get; set; }
        public decimal HandlingUnitWeight { get; set; }
        public long HandlingUnitRecId { get; set; }
        public int HandlingUnitTableId { get; set; }
        public String HandlingUnitParentName { get; set; }
        public String HandlingUnitParentLicensePlateId { get; set; }
        public String HandlingUnitLocation { get; set; }
        public String HandlingUnitActivityId { get; set; }
        public long HandlingUnitActivity { get; set; }
        public long HandlingUnitActivityLine { get; set; }
        public String LogisticsId { get; set; }
        public long LogisticsTableRefRecId { get; set; }
        public String OrderReferenceId { get; set; }
        public String CustomerName { get; set; }
        public String OriginName { get; set; }
        public String OriginStreet { get; set; }
        public String OriginState { get; set; }
        public String OriginCity { get; set; }
        public String OriginZipCode { get; set; }
        public String DestinationName { get; set; }
        public String DestinationStreet { get; set; }
        public String DestinationState { get; set; }
        public String DestinationCity { get; set; }
        public String DestinationZipCode { get; set; }

        /// <summary>
        /// Name, street and "city, state zip" of the origin, one per line.
        /// </summary>
        public String OriginAddress
        {
            get { return $"{OriginName}\n{OriginStreet}\n{OriginCity}, {OriginState} {OriginZipCode}"; }
        }

        /// <summary>
        /// Name, street and "city, state zip" of the destination, one per line.
        /// </summary>
        public String DestinationAddress
        {
            get { return $"{DestinationName}\n{DestinationStreet}\n{DestinationCity}, {DestinationState} {DestinationZipCode}"; }
        }
    }
}
