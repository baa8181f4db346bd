/*
 * SQLite row for one handling unit, keyed by its HandlingUnit number, holding its item, quantity,
 * position, status times and parent unit names. Paired activities, sibling and child units appear
 * twice: as persisted text columns and as ignored typed DTO lists of matching names.
 * PreviousPosition binds to a JSON key containing a space.
 */
using CalroRa.Models.DTOs;

using Newtonsoft.Json;

using SQLite;

using System;
using System.Collections.Generic;

namespace CalroRa.Models.Tables
{
    public class SYTATIAHandlingUnit
    {
        /// <summary>
        /// Starts all three ignored lists empty, so callers can add to them or loop over them
        /// without null checks, also on rows loaded from the table.
        /// </summary>
        public SYTATIAHandlingUnit()
        {
            PairedActivitiesList = new List<ActivityDTO>();
            SiblingHandlingUnitList = new List<HandlingUnitDTO>();
            ChildHandlingUnitList = new List<HandlingUnitDTO>();
        }

        #region Properties

        /// <summary>
        /// HandlingUnit is the primary key without AutoIncrement, so a plain Insert of a value
        /// already stored breaks the uniqueness constraint.
        /// </summary>
        [PrimaryKey]
        public long HandlingUnit { get; set; }

        /// <summary>
        /// [Ignore] keeps this list out of the table; after a reload it is the empty list set in
        /// the constructor.
        /// </summary>
        [Ignore]
        public List<ActivityDTO> PairedActivitiesList { get; set; }

        [Ignore]
        public List<HandlingUnitDTO> SiblingHandlingUnitList { get; set; }

        [Ignore]
        public List<HandlingUnitDTO> ChildHandlingUnitList { get; set; }

        public string Name { get; set; }

        public string WHSLicensePlateId { get; set; }

        public string ItemId { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal Qty { get; set; }

        public string SYTATIALogisticsTable_SYTATIALogisticsId { get; set; }

        public long LogisticsTable { get; set; }

        public string Position { get; set; }

        public DateTime SYTATIAStatusAgingDateTime { get; set; }

        public DateTime HandlingUnitCreatedDateTime { get; set; }

        public string SYTATIAObjectType_SYTATIAObjectTypeId { get; set; }

        public string SYTATIAParentHandlingUnit_Name { get; set; }

        public string SYTATIAParentHandlingUnit_WHSLicensePlateId { get; set; }

        /// <summary>
        /// These three text columns are stored, unlike the typed lists above, and nothing in this
        /// class keeps the two forms in step.
        /// </summary>
        public string PairedActivities { get; set; }

        public string SiblingHandlingUnits { get; set; }

        public string ChildHandlingUnits { get; set; }
        /// <summary>
        /// Gets or sets the handling unit table identifier.
        /// </summary>
        /// <value>The handling unit table identifier.</value>
        public int HandlingUnitTableId { get; set; }
		/// <summary>
		/// Gets or sets the previous position.
		/// </summary>
		/// <value>The previous position.</value>
		[JsonProperty(PropertyName = "Previous Position")]
		public string PreviousPosition { get; set; }
        #endregion Properties
    }
}
