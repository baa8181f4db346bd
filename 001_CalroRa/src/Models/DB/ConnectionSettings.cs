/*
 * Stores each saved server connection as a SQLite row and reads the rows back. Both static readers
 * take the shared collision lock from App.Database. They open a fresh connection to the database
 * path, run the query and dispose the connection before the lock is released, so neither overlaps
 * other code holding that lock. GetActiveConnection relies on at most one row having
 * ActiveConnection set.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace CalroRa.Models.DB
{
    public class ConnectionSettings
    {
        [PrimaryKey, AutoIncrement]
        public int? ConnectionId { get; set; }
        public string ConnectionName { get; set; }
        public string ConnectionURL { get; set; }
        public string AzureADClientId { get; set; }
        public string AzureADAuthority { get; set; }
        public string AzureADReturnURI { get; set; }
        public string Password { get; set; }
        public string ConnectionColorTheme { get; set; }
        public int ConnectionDataTimeout { get; set; }
        public int ConnectionPingTimeout { get; set; }
        public bool ActiveConnection { get; set; }
        public bool EnableErrorReporting { get; set; }


        /// <summary>
        /// Not a stored column. When ConnectionColorTheme is null it falls back to the default
        /// theme constant; otherwise it parses the stored hex text.
        /// </summary>
        [Ignore]
        public Color ConnectionColorThemeARGB
        {
            get
            {
                if (this.ConnectionColorTheme == null)
                    return Color.FromHex(CalroRa.Utils.Constants.DefaultThemeColor);
                else
                    return Color.FromHex(ConnectionColorTheme);
            }
        }

        public static List<ConnectionSettings> GetConnections()
        {
            lock (App.Database.GetCollisionLock())
            {
                using (var cn = new SQLiteConnection(App.Database.GetDBPath()))
                {
                    return cn.Table<ConnectionSettings>().OrderBy(x => x.ConnectionId).ToList();
                }
            }
        }


        public static ConnectionSettings GetActiveConnection()
        {
            lock (App.Database.GetCollisionLock())
            {
                using (var cn = new SQLiteConnection(App.Database.GetDBPath()))
                {
                    // SingleOrDefault gives null when no row is active and throws when more than
                    // one is.
                    return cn.Table<ConnectionSettings>().Where(x => x.ActiveConnection == true).SingleOrDefault();
                }
            }
        }


    }
}
