using CalroRa.Models.DTOs;
using CalroRa.Utils;

using SQLite;

using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

namespace CalroRa.Models.Tables
{
    public class SYTATIAActivityLineLogisticsLine
    {
        public SYTATIAActivityLineLogisticsLine()
        {
            SYTATIAActivityLineLogisticsLineGrouped = new List<SYTATIAActivityLineLogisticsLine>();
            CollectionDataList = new List<SYTATIAActivityCollectionDTO>();
        }

        #region Properties

        /// <summary>
        /// Gets or sets the activity table rec identifier.
        /// </summary>
        /// <value>The activity table rec identifier.</value>
        [PrimaryKey]
        public long ActivityLineRecId { get; set; }

		/// <summary>
		/// Gets or sets the sytatia activity line logistics lines grouped.
		/// </summary>
		/// <value>The sytatia activity line logistics lines grouped.</value>
		[Ignore]
		public List<SYTATIAActivityLineLogisticsLine> SYTATIAActivityLineLogisticsLineGrouped { get; set; }

		/// <summary>
		/// Gets or sets the collection data list.
		/// </summary>
		/// <value>The collection data list.</value>
		[Ignore]
		public List<SYTATIAActivityCollectionDTO> CollectionDataList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [arrival with connection].
        /// </summary>
        /// <value><c>true</c> if [arrival with connection]; otherwise, <c>false</c>.</value>
        public bool ArrivalWtihConnection { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [depart with connection].
        /// </summary>
        /// <value><c>true</c> if [depart with connection]; otherwise, <c>false</c>.</value>
        public bool DepartWithConnection { get; set; }
        /// <summary>
        /// Gets or sets the activity.
        /// </summary>
        /// <value>The activity.</value>
        public long Activity { get; set; }
        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        public float Longitude { get; set; }
        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        /// <value>The sequence.</value>
        public int Sequence { get; set; }
        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        public float Latitude { get; set; }
        /// <summary>
        /// Gets or sets the logistics order identifier.
        /// </summary>
        /// <value>The logistics order identifier.</value>
        public string LogisticsOrderID { get; set; }
        /// <summary>
        /// Gets or sets the logistics line rec identifier.
        /// </summary>
        /// <value>The logistics line rec identifier.</value>
        public long LogisticsLineRecId { get; set; }
        /// <summary>
        /// Gets or sets the street.
        /// </summary>
        /// <value>The street.</value>
        public string Street { get; set; }
        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string City { get; set; }
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public string State { get; set; }
        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        /// <value>The zip code.</value>
        public string ZipCode { get; set; }
        /// <summary>
        /// Gets or sets the name of the location.
        /// </summary>
        /// <value>The name of the location.</value>
        public string LocationName { get; set; }


        /// <summary>
        /// Gets or sets the arrival date time.
        /// </summary>
        /// <value>The arrival date time.</value>
        public DateTime ArrivalDateTime { get; set; }
		/// <summary>
		/// Gets or sets the depart date time.
		/// </summary>
		/// <value>The depart date time.</value>
		public DateTime DepartDateTime { get; set; }

		/// <summary>
		/// Gets or sets the name of the primary contact.
		/// </summary>
		/// <value>The name of the primary contact.</value>
		public string PrimaryContactName { get; set; }
		/// <summary>
		/// Gets or sets the primary contact phone.
		/// </summary>
		/// <value>The primary contact phone.</value>
		public string PrimaryContactPhone { get; set; }
		/// <summary>
		/// Gets or sets the primary contact mobile.
		/// </summary>
		/// <value>The primary contact mobile.</value>
		public string PrimaryContactMobile { get; set; }
		/// <summary>
		/// Gets or sets the primary contact email.
		/// </summary>
		/// <value>The primary contact email.</value>
		public string PrimaryContactEmail { get; set; }

		/// <summary>
		/// Gets or sets the complete.
		/// </summary>
		/// <value>The complete.</value>
		public string Complete { get; set; }

        /// <summary>
        /// Gets or sets the sytatia automatic arrive when started.
        /// </summary>
        /// <value>The sytatia automatic arrive when started.</value>
        public string SYTATIAAutoArriveOnStart { get; set; }
        /// <summary>
        /// Gets or sets the sytatia automatic arrive when unloaded.
        /// </summary>
        /// <value>The sytatia automatic arrive when unloaded.</value>
        public string SYTATIAAutoArriveOnUnload { get; set; }
        /// <summary>
        /// Gets or sets the collection data.
        /// </summary>
        /// <value>The collection data.</value>
        public string CollectionData { get; set; }
        /// <summary>
        /// Gets or sets the activity line table identifier.
        /// </summary>
        /// <value>The activity line table identifier.</value>
        public int ActivityLineTableId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SYTATIAActivityLineLogisticsLine"/> is completed.
        /// </summary>
        /// <value><c>true</c> if completed; otherwise, <c>false</c>.</value>
        public bool Completed => Complete == "Yes";

        #endregion Properties

        #region ReadOnlyProperties

        /// <summary>
        /// Gets the city state postal.
        /// </summary>
        /// <value>The city state postal.</value>
        public string CityStatePostal => City + ", " + State + " " + ZipCode;

        /// <summary>
        /// Gets the address full.
        /// </summary>
        /// <value>The address full.</value>
        public string AddressFull => Street + " " + CityStatePostal;
        /// <summary>
        /// Gets the color of the arrival.
        /// </summary>
        /// <value>The color of the arrival.</value>
        public Color ArrivalColor
        {
            get
            {
                Color result = Color.Default;

                // Constants.MinDate marks a stop with no arrival; such stops keep Color.Default.
                if (ArrivalDateTime != Constants.MinDate)
                {
                    // Colours the arrival by whether it was recorded with a connection.
                    result = ArrivalWtihConnection ? Color.FromHex(Constants.StopColors.CONNECTED_COLOR) : Color.FromHex(Constants.StopColors.NOTCONNECTED_COLOR);
                }

                return result;
            }
        }
        /// <summary>
        /// Gets the color of the depart.
        /// </summary>
        /// <value>The color of the depart.</value>
        public Color DepartColor
        {
            get
            {
                Color result = Color.Default;

                // Constants.MinDate marks a stop with no departure; such stops keep Color.Default.
                if (DepartDateTime != Constants.MinDate)
                {
                    result = DepartWithConnection ? Color.FromHex(Constants.StopColors.CONNECTED_COLOR) : Color.FromHex(Constants.StopColors.NOTCONNECTED_COLOR);
                }

                return result;
            }
        }
        #endregion ReadOnlyProperties
        #region Methods

        /// <summary>
        /// Gets the sytatia activity line logistics line cache.
        /// </summary>
        /// <param name="currentLine">The current line.</param>
        /// <returns>System.Collections.Generic.List&lt;CalroRa.Models.Tables.SYTATIAActivityLineLogisticsLine&gt;.</returns>
        public static List<SYTATIAActivityLineLogisticsLine> GetSYTATIAActivityLineLogisticsLineCache(SYTATIAActivityLineLogisticsLine currentLine)
        {
            lock (App.Database.GetCollisionLock())
            {
                using (var connection = new SQLiteConnection(App.Database.GetDBPath(), storeDateTimeAsTicks: true))
                {
                    // Lines at the same stop share exact float coordinates and sequence, so
                    // compared coordinates must come from the same stored values.
                    return connection.Table<SYTATIAActivityLineLogisticsLine>().Where(x => x.Latitude == currentLine.Latitude && x.Longitude == currentLine.Longitude && x.Sequence == currentLine.Sequence).ToList();
                }
            }
        }

		#endregion Methods
	}
}
