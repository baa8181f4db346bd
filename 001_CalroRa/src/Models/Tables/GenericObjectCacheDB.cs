using CalroRa.Enums;

using SQLite;

using System;
using System.Collections.Generic;
using System.Linq;

using static CalroRa.Enums.Enum;

namespace CalroRa.Models.Tables
{
	/// <summary>
	/// GenericObjectCacheDB
	/// </summary>
	public class GenericObjectCacheDB
	{
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

		/// <summary>
		/// Gets or sets the connection identifier.
		/// </summary>
		/// <value>The connection identifier.</value>
		public int? ConnectionId { get; set; }

		/// <summary>
		/// Gets or sets the activity reco identifier.
		/// </summary>
		/// <value>The activity reco identifier.</value>
		public long ActivityRecId { get; set; }

		/// <summary>
		/// Gets or sets the created on.
		/// </summary>
		/// <value>The created on.</value>
		public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the Json object.
        /// </summary>
        /// <value>The Json object.</value>
        public string JSONObject { get; set; }

        /// <summary>
        /// Gets or sets the type of the database.
        /// </summary>
        /// <value>The type of the database.</value>
        public DBType DBType { get; set; }

        /// <summary>
        /// Gets or sets the error MSG.
        /// </summary>
        /// <value>The error MSG.</value>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// Saves the generic object database.
        /// </summary>
        /// <param name="json">The Json.</param>
        /// <param name="type">The type.</param>
        /// <param name="activityRecId">The activity reco identifier.</param>
        /// <param name="createdOn">The created on.</param>
        /// <returns>GenericObjectCacheDB.</returns>
        public static GenericObjectCacheDB SaveGenericObjectDB(string json, DBType type, long activityRecId, DateTime? createdOn = null)
		{
			// Dereferences App.ActiveConnection with no null check, so this must only be called
			// while a connection is active.
			GenericObjectCacheDB taskObject = new GenericObjectCacheDB
			{
				ConnectionId = App.ActiveConnection.ConnectionId,
				ActivityRecId = activityRecId,
				JSONObject = json,
				DBType = type,
				CreatedOn = createdOn ?? DateTime.Now,
			};
			// The insert fills in the auto-increment Id on the returned object.
			App.Database.Insert(taskObject);

			return taskObject;
		}

        /// <summary>
        /// Gets the generic object database.
        /// </summary>
        /// <param name="dbType">Type of the database.</param>
        /// <param name="activityRecId">The activity reco identifier.</param>
        /// <returns>List&lt;GenericObjectCacheDB&gt;.</returns>
        public static List<GenericObjectCacheDB> GetGenericObjectDBs(DBType dbType = DBType.All, long activityRecId = 0)
		{
			List<GenericObjectCacheDB> activityTasks = new List<GenericObjectCacheDB>();

			lock (App.Database.GetCollisionLock())
			{
				using (var connection = new SQLiteConnection(App.Database.GetDBPath(), storeDateTimeAsTicks: true))
				{
					// With no active connection the method returns an empty list without querying.
					if (App.ActiveConnection != null)
					{
						// Rows are scoped to the active connection and returned in insertion order
						// by Id.
						TableQuery<GenericObjectCacheDB> cachedTasks = connection.Table<GenericObjectCacheDB>().OrderBy(x => x.Id).Where(x => x.ConnectionId == App.ActiveConnection.ConnectionId);

						// DBType.All skips the type filter.
						if(dbType != DBType.All)
						{
							cachedTasks = cachedTasks.Where(x => x.DBType == dbType);
						}

						// An activityRecId of 0 means no activity filter.
						if(activityRecId != 0)
						{
							cachedTasks = cachedTasks.Where(x => x.ActivityRecId == activityRecId);
						}

						activityTasks = cachedTasks.ToList();
					}
				}
			}

			return activityTasks;
		}
	}
}
