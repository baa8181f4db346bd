using SQLite;

using System.Linq;

namespace CalroRa.Models.Tables
{
    /// <summary>
    /// SYTATIALogisticsLine
    /// </summary>
    public class SYTATIALogisticsLine
	{
		/// <summary>
		/// Gets or sets the sytatia logistics table sytatia logistics identifier.
		/// </summary>
		/// <value>The sytatia logistics table sytatia logistics identifier.</value>
		public string SYTATIALogisticsTable_SYTATIALogisticsId { get; set; }
		/// <summary>
		/// Gets or sets the logistics order.
		/// </summary>
		/// <value>The logistics order.</value>
		public long LogisticsOrder { get; set; }
        /// <summary>
        /// Gets or sets the logistics line rec identifier.
        /// </summary>
        /// <value>The logistics line rec identifier.</value>
        public long LogisticsLineRecId { get; set; }
        /// <summary>
        /// Gets the sytatia logistics line.
        /// </summary>
        /// <param name="logisticsLineRecId">The logistics line reco identifier.</param>
        /// <returns>SYTATIALogisticsLine.</returns>
        public static SYTATIALogisticsLine GetSYTATIALogisticsLine(long logisticsLineRecId)
        {
            SYTATIALogisticsLine item = null;

            lock (App.Database.GetCollisionLock())
            {
                using (var connection = new SQLiteConnection(App.Database.GetDBPath(), storeDateTimeAsTicks: true))
                {
                    // SingleOrDefault throws if several lines share the id, since
                    // LogisticsLineRecId is not a primary key here.
                    item = connection.Table<SYTATIALogisticsLine>().Where(x => x.LogisticsLineRecId == logisticsLineRecId).SingleOrDefault();
                }
            }

            return item;
        }
    }
}
