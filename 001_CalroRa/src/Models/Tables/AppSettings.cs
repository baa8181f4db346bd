/*
 * Loads this table's single row under the shared database lock, through a connection opened and
 * disposed on each call.
 */
using SQLite;

using System.Linq;

namespace CalroRa.Models.Tables
{
	public class AppSettings
	{
		[PrimaryKey]
		public int Id { get; set; }
		public string LabelJSON { get; set; }

		public static AppSettings GetAppSettings()
		{
			lock (App.Database.GetCollisionLock())
			{
				using (var connection = new SQLiteConnection(App.Database.GetDBPath(), storeDateTimeAsTicks: true))
				{
					// Null when the table is empty; throws if more than one row exists.
					return connection.Table<AppSettings>().SingleOrDefault();
				}
			}
		}
	}
}
