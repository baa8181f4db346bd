/*
 * Carries one GPS reading for a route. It holds the activity record id, route, position, odometer
 * and speed, the external worker, device and transaction ids, the submit time as text, and a
 * GeofenceActionCreated text flag.
 */
using CalroRa.Enums;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using System;

namespace CalroRa.Models.DTOs
{
    public class InboundGPSTransactionDTO : ExternalDeviceBaseDTO
    {
        public long SYTATIAActivityTableRefRecId { get; set; }
        public String SYTATIARouteId { get; set; }
        public double SYTATIALatitude { get; set; }
        public double SYTATIALongitude { get; set; }
        public String SYTATIAExternalWorkerId { get; set; }
        public String SYTATIAExternalDeviceId { get; set; }
        public long SYTATIAExternalTransactionId { get; set; }
        public double SYTATIAOdometer { get; set; }
        public String SYTATIAActionSubmittedDateTime { get; set; }
        public double SYTATIASpeed { get; set; }
        public String GeofenceActionCreated { get; set; }
    }
}
