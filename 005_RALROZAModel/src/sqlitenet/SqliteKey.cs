using SQLite;

namespace RALROZA.Model.sqlitenet
{
    /// <summary>
    /// Opens the keyed (encrypted) SQLite files of the model: the SQLite3MC provider is set once,
    /// then each connection is opened with the file's key. A wrong key fails with "file is not a database".
    /// </summary>
    public static class SqliteKey
    {
        private static readonly object providerLock = new object();
        private static bool providerSet;

        public static void SetProvider()
        {
            lock (providerLock)
            {
                if (providerSet)
                    return;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SQLiteConnection).TypeHandle);
                SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_sqlite3mc());
                providerSet = true;
            }
        }

        public static SQLiteConnection Open(string path, string key)
        {
            SetProvider();
            var connection = new SQLiteConnection(new SQLiteConnectionString(path, true, key: key));
            // The key is applied lazily by SQLite; reading the schema makes a wrong key fail here.
            connection.ExecuteScalar<int>("SELECT count(*) FROM sqlite_master");
            return connection;
        }
    }
}
