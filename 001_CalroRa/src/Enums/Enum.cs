/*
 * Groups four nested enumerations under a static class; inside namespace CalroRa.Enums, the name
 * Enum resolves to this class rather than System.Enum.
 */
using System;

namespace CalroRa.Enums
{
    public static class Enum
    {
        public enum ActionType
        {
            Arrive,
            Depart,
            Transfer,
            Pair,
            Unpair,
            Generic,
            Start,
            End,
            Note,
            ChangeDriver,
            CheckIn,
            FlushInventory
        }

        /// <summary>
        /// No explicit values are given, so All is 0 and a default DBType is All.
        /// </summary>
        public enum DBType
        {
            All,
            ActivityActionDB,
            ActivityDocumentRefActionDB,
            InboundGPS,
            ActivityCollectionDataDB,
            InspectionDB,
            TaskDB
        }
        /// <summary>
        /// Number is 0, so an unset InputKeyboardType field reads as Number.
        /// </summary>
        public enum InputKeyboardType
        {
            Number,
            Auto
        }
        public enum StopType
        {
            Pickup,
            Dropoff,
            PickupDropoff
        }
    }
}
