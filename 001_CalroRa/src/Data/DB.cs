using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalroRa.Models.DB;
using CalroRa.Models.Tables;
using SQLite;

namespace CalroRa.Data
{
    /// <summary>
    /// The local SQLite database. Every method opens its own connection inside the one collision
    /// lock that the models' own queries also take, so calls from pool threads do not overlap.
    /// </summary>
    public class DB
    {
        static readonly object collisionLock = new object();

        readonly string dbPath;

        /// <summary>
        /// Opens or creates the database file and creates the tables that are read before any
        /// data is loaded (connections, settings, the offline queue and the activities).
        /// </summary>
        public DB(string dbPath)
        {
            this.dbPath = dbPath;

            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    connection.CreateTable<ConnectionSettings>();
                    connection.CreateTable<AppSettings>();
                    connection.CreateTable<GenericObjectCacheDB>();
                    connection.CreateTable<SYTATIAActivity>();
                }
            }
        }

        /// <summary>
        /// The lock shared by every database access.
        /// </summary>
        public object GetCollisionLock()
        {
            return collisionLock;
        }

        /// <summary>
        /// The path of the database file given to the constructor.
        /// </summary>
        public string GetDBPath()
        {
            return dbPath;
        }

        SQLiteConnection Open()
        {
            return new SQLiteConnection(dbPath, storeDateTimeAsTicks: true);
        }

        /// <summary>
        /// Creates the table of the row's type when it does not exist yet, since rows are also
        /// written before their table was ever reset. A null row (or empty list) is skipped.
        /// </summary>
        static void EnsureTable(SQLiteConnection connection, object item)
        {
            if (item != null)
                connection.CreateTable(item.GetType());
        }

        /// <summary>
        /// Inserts the row; an auto-increment key is filled back into the object.
        /// </summary>
        public int Insert(object item)
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    EnsureTable(connection, item);
                    return connection.Insert(item);
                }
            }
        }

        /// <summary>
        /// Inserts all rows in one transaction.
        /// </summary>
        public int InsertAll(IEnumerable items)
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    EnsureTable(connection, items.Cast<object>().FirstOrDefault());
                    return connection.InsertAll(items);
                }
            }
        }

        /// <summary>
        /// Inserts the row, or replaces the row with the same primary key.
        /// </summary>
        public int InsertOrReplace(object item)
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    EnsureTable(connection, item);
                    return connection.InsertOrReplace(item);
                }
            }
        }

        /// <summary>
        /// InsertOrReplace for each row, in one transaction. Null (an empty server reply) does
        /// nothing.
        /// </summary>
        public void InsertOrReplaceMultiple(IEnumerable items)
        {
            if (items == null)
                return;

            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    EnsureTable(connection, items.Cast<object>().FirstOrDefault());
                    connection.RunInTransaction(() =>
                    {
                        foreach (var item in items)
                        {
                            connection.InsertOrReplace(item);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Updates the row with the object's primary key.
        /// </summary>
        public int Update(object item)
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    return connection.Update(item);
                }
            }
        }

        /// <summary>
        /// Deletes the row with the object's primary key.
        /// </summary>
        public int Delete(object item)
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    return connection.Delete(item);
                }
            }
        }

        /// <summary>
        /// Deletes the given entity of table T (the entity itself, not its key).
        /// </summary>
        public int Delete<T>(object item)
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    return connection.Delete(item);
                }
            }
        }

        /// <summary>
        /// Leaves table T existing and empty.
        /// </summary>
        public void ResetTable<T>()
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    connection.DropTable<T>();
                    connection.CreateTable<T>();
                }
            }
        }

        /// <summary>
        /// True when the table of T exists.
        /// </summary>
        public bool TableExists<T>()
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    return TableExists<T>(connection);
                }
            }
        }

        static bool TableExists<T>(SQLiteConnection connection)
        {
            return connection.GetTableInfo(connection.GetMapping<T>().TableName).Count > 0;
        }

        /// <summary>
        /// Creates the table of T (or adds its new columns).
        /// </summary>
        public void CreateTable<T>()
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    connection.CreateTable<T>();
                }
            }
        }

        /// <summary>
        /// All rows of T; an empty list when the table does not exist yet.
        /// </summary>
        public List<T> GetData<T>() where T : new()
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    return TableExists<T>(connection) ? connection.Table<T>().ToList() : new List<T>();
                }
            }
        }

        /// <summary>
        /// Row count of T; 0 when the table does not exist yet.
        /// </summary>
        public int GetDataCount<T>() where T : new()
        {
            lock (collisionLock)
            {
                using (var connection = Open())
                {
                    return TableExists<T>(connection) ? connection.Table<T>().Count() : 0;
                }
            }
        }

        /// <summary>
        /// Copies a sequence (e.g. a bound ObservableCollection) into a new list.
        /// </summary>
        public List<T> EnumerableToList<T>(IEnumerable<T> items)
        {
            return items.ToList();
        }
    }
}
