/*
 * Opens a SQLite connection from a connection string and returns it already open; the caller must
 * close it.
 */
namespace VelnoLor
{
    using System.Data;
    using System.Data.SQLite;

    public class SQLite
    {
        public static IDbConnection Connect(string connectionString)
        {
            IDbConnection sqlite = new SQLiteConnection(connectionString);
            sqlite.Open();
            return sqlite;
        }
    }
}
