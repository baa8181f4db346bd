using CalroRa.Utils;

using SQLite;

using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroRa.Models.Tables
{
	/// <summary>
	/// SYTATIAActivity
	/// </summary>
	public class SYTATIAActivity
	{
		/// <summary>
		/// Gets or sets the activity reco identifier.
		/// </summary>
		/// <value>The activity reco identifier.</value>
		[PrimaryKey]
		public long ActivityRecId { get; set; }
		/// <summary>
		/// Gets or sets the stopped time.
		/// </summary>
		/// <value>The stopped time.</value>
		public decimal StoppedTime { get; set; }
		/// <summary>
		/// Gets or sets the end drive time.
		/// </summary>
		/// <value>The end drive time.</value>
		public decimal EndDriveTime { get; set; }
		/// <summary>
		/// Gets or sets the total time readable.
		/// </summary>
		/// <value>The total time readable.</value>
		public string TotalTimeReadable { get; set; }
		/// <summary>
		/// Gets or sets the color of the hexadecimal.
		/// </summary>
		/// <value>The color of the hexadecimal.</value>
		public string HexColor { get; set; }
		/// <summary>
		/// Gets or sets the status identifier.
		/// </summary>
		/// <value>The status identifier.</value>
		public string StatusId { get; set; }
		/// <summary>
		/// Gets or sets the drive time.
		/// </summary>
		/// <value>The drive time.</value>
		public int DriveTime { get; set; }
		/// <summary>
		/// Gets or sets the number of stops.
		/// </summary>
		/// <value>The number of stops.</value>
		public int NumOfStops { get; set; }
		/// <summary>
		/// Gets or sets the finalized.
		/// </summary>
		/// <value>The finalized.</value>
		public string Finalized { get; set; }
		/// <summary>
		/// Gets or sets the route identifier.
		/// </summary>
		/// <value>The route identifier.</value>
		public string RouteId { get; set; }
		/// <summary>
		/// Gets or sets the end drive time readable.
		/// </summary>
		/// <value>The end drive time readable.</value>
		public string EndDriveTimeReadable { get; set; }
		/// <summary>
		/// Gets or sets the requested end date time.
		/// </summary>
		/// <value>The requested end date time.</value>
		public DateTime RequestedEndDateTime { get; set; }
		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public int Color { get; set; }
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
		/// <summary>
		/// Gets or sets the drive time estimate original.
		/// </summary>
		/// <value>The drive time estimate original.</value>
		public int DriveTimeEstimateOriginal { get; set; }
		/// <summary>
		/// Gets or sets the distance.
		/// </summary>
		/// <value>The distance.</value>
		public decimal Distance { get; set; }
		/// <summary>
		/// Gets or sets the number of completed stops.
		/// </summary>
		/// <value>The number of completed stops.</value>
		public int NumOfCompletedStops { get; set; }
		/// <summary>
		/// Gets or sets the activity identifier.
		/// </summary>
		/// <value>The activity identifier.</value>
		public string ActivityID { get; set; }
		/// <summary>
		/// Gets or sets the end distance.
		/// </summary>
		/// <value>The end distance.</value>
		public int EndDistance { get; set; }
		/// <summary>
		/// Gets or sets the admin time.
		/// </summary>
		/// <value>The admin time.</value>
		public int AdminTime { get; set; }
		/// <summary>
		/// Gets or sets the external reference identifier.
		/// </summary>
		/// <value>The external reference identifier.</value>
		public string ExternalReferenceId { get; set; }
		/// <summary>
		/// Gets or sets the number of billable stops.
		/// </summary>
		/// <value>The number of billable stops.</value>
		public int NumOfBillableStops { get; set; }
		/// <summary>
		/// Gets or sets the drive time estimate original readable.
		/// </summary>
		/// <value>The drive time estimate original readable.</value>
		public string DriveTimeEstimateOriginalReadable { get; set; }
		/// <summary>
		/// Gets or sets the drive time readable.
		/// </summary>
		/// <value>The drive time readable.</value>
		public string DriveTimeReadable { get; set; }
		/// <summary>
		/// Gets or sets the drive distance estimate original.
		/// </summary>
		/// <value>The drive distance estimate original.</value>
		public decimal DriveDistanceEstimateOriginal { get; set; }
		/// <summary>
		/// Gets or sets the total time.
		/// </summary>
		/// <value>The total time.</value>
		public int TotalTime { get; set; }
		/// <summary>
		/// Gets or sets the sytatia is phantom.
		/// </summary>
		/// <value>The sytatia is phantom.</value>
		public string SYTATIAIsPhantom { get; set; }
		/// <summary>
		/// Gets or sets the odometer start.
		/// </summary>
		/// <value>The odometer start.</value>
		public decimal OdometerStart { get; set; }
		/// <summary>
		/// Gets or sets the position identifier.
		/// </summary>
		/// <value>The position identifier.</value>
		public string PositionId { get; set; }
		/// <summary>
		/// Gets or sets the number of handling units.
		/// </summary>
		/// <value>The number of handling units.</value>
		public int NumOfHandlingUnits { get; set; }
		/// <summary>
		/// Gets or sets the number of logistics orders.
		/// </summary>
		/// <value>The number of logistics orders.</value>
		public int NumOfLogisticsOrders { get; set; }
		/// <summary>
		/// Gets or sets the current address.
		/// </summary>
		/// <value>The current address.</value>
		public long CurrentAddress { get; set; }
		/// <summary>
		/// Gets or sets the collection data.
		/// </summary>
		/// <value>The collection data.</value>
		public string CollectionData { get; set; }
		/// <summary>
		/// Gets or sets the activity table identifier.
		/// </summary>
		/// <value>The activity table identifier.</value>
		public int ActivityTableId { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [active activity].
		/// </summary>
		/// <value><c>true</c> if [active activity]; otherwise, <c>false</c>.</value>
		public bool ActiveActivity { get; set; }
		/// <summary>
		/// Gets or sets the end date time.
		/// </summary>
		/// <value>The end date time.</value>
		public DateTime EndDateTime { get; set; }
		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>The state.</value>
		public string State { get; set; }
		/// <summary>
		/// Gets or sets the sytatia operation identifier.
		/// </summary>
		/// <value>The sytatia operation identifier.</value>
		public string SYTATIAOperationId { get; set; }
		/// <summary>
		/// Gets or sets the sytatia operation.
		/// </summary>
		/// <value>The sytatia operation.</value>
		public long SYTATIAOperation { get; set; }
		/// <summary>
		/// Gets or sets the start date time.
		/// </summary>
		/// <value>The start date time.</value>
		public DateTime StartDateTime { get; set; }
		/// <summary>
		/// Gets or sets the odometer end.
		/// </summary>
		/// <value>The odometer end.</value>
		public decimal OdometerEnd { get; set; }
		/// <summary>
		/// Gets or sets the admin time readable.
		/// </summary>
		/// <value>The admin time readable.</value>
		public string AdminTimeReadable { get; set; }
		/// <summary>
		/// Gets or sets the stopped time readable.
		/// </summary>
		/// <value>The stopped time readable.</value>
		public string StoppedTimeReadable { get; set; }
		/// <summary>
		/// Gets or sets the requested start date time.
		/// </summary>
		/// <value>The requested start date time.</value>
		public DateTime RequestedStartDateTime { get; set; }
		/// <summary>
		/// Gets the hexadecimal color readable.
		/// </summary>
		/// <value>The hexadecimal color readable.</value>
		public string HexColorReadable => "#" + HexColor;
		/// <summary>
		/// Gets a value indicating whether [in use].
		/// </summary>
		/// <value><c>true</c> if [in use]; otherwise, <c>false</c>.</value>
		public bool InUse => State == "InUse";
		/// <summary>
		/// Gets a value indicating whether this <see cref="SYTATIAActivity"/> is unavailable.
		/// </summary>
		/// <value><c>true</c> if unavailable; otherwise, <c>false</c>.</value>
		public bool Unavailable => State == "Unavailable";

		/// <summary>
		/// Gets the sytatia activity.
		/// </summary>
		/// <param name="activityRecId">The activity reco identifier.</param>
		/// <returns>SYTATIAActivity.</returns>
		public static SYTATIAActivity GetSYTATIAActivity(long activityRecId)
		{
			SYTATIAActivity item = null;

			lock (App.Database.GetCollisionLock())
			{
				using (SQLiteConnection connection = new SQLiteConnection(App.Database.GetDBPath(), storeDateTimeAsTicks: true))
				{
					// Returns null when no row matches; ActivityRecId is the primary key, so at
					// most one row can match.
					item = connection.Table<SYTATIAActivity>().Where(x => x.ActivityRecId == activityRecId).SingleOrDefault();
				}
			}

			return item;
		}

		/// <summary>
		/// Gets the active activity.
		/// </summary>
		/// <returns>SYTATIAActivity.</returns>
		public static SYTATIAActivity GetActiveActivity()
		{
			SYTATIAActivity item = null;

			lock (App.Database.GetCollisionLock())
			{
				using (SQLiteConnection connection = new SQLiteConnection(App.Database.GetDBPath(), storeDateTimeAsTicks: true))
				{
					// Returns null when no activity is active; throws if more than one row has
					// ActiveActivity set.
					item = connection.Table<SYTATIAActivity>().Where(x => x.ActiveActivity == true).SingleOrDefault();
				}
			}

			return item;
		}

		/// <summary>
		/// Gets the sytatia activities.
		/// </summary>
		/// <returns>List&lt;SYTATIAActivity&gt;.</returns>
		public static List<SYTATIAActivity> GetSYTATIAActivities()
		{
			List<SYTATIAActivity> items = new List<SYTATIAActivity>();

			lock (App.Database.GetCollisionLock())
			{
				using (SQLiteConnection connection = new SQLiteConnection(App.Database.GetDBPath(), storeDateTimeAsTicks: true))
				{
					// Sorts by ActivityID as a string, so "10" sorts before "9".
					items = connection.Table<SYTATIAActivity>().OrderBy(x => x.ActivityID).ToList();
				}
			}

			return items;
		}
	}
}
