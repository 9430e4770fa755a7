/*
 * Holds one open SQLite connection to a keyed content file behind the IComPipeLine interface.
 * MakeComPipeline is the only way to get an instance, since the constructor is private, and
 * Dispose closes the connection. Every row, table, header and database operation here throws
 * NotSupportedException, so the object can only be opened and disposed.
 */
using System;
using System.Collections.Generic;

using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.ComPipeline;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model.sqlitenet.ComPipeline
{
    /// <summary>
    /// The download pipeline's access to a keyed content file.
    /// </summary>
    public class ComPipeline : IComPipeLine
    {
        /// <summary>
        /// Opened in the constructor and closed by Dispose; no other member reads it.
        /// </summary>
        private readonly SQLiteConnection connection;

        private ComPipeline(string path, string key, ILogManager logManager)
        {
            // The file is opened under the given key while the object is being built, so an error
            // from opening surfaces from MakeComPipeline itself.
            connection = SqliteKey.Open(path, key);
        }

        /// <summary>
        /// Opens (or creates) the content file at path under key.
        /// </summary>
        public static IComPipeLine MakeComPipeline(string path, string key, ILogManager logManager)
        {
            // Each call opens its own connection; the caller owns the result and must dispose it
            // to close the file.
            return new ComPipeline(path, key, logManager);
        }

        public void Dispose()
        {
            connection.Close();
        }

        public IModel GetRow(TableRef table, int rowId)
        {
            // Like every operation below, reading a row is refused at once with
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public int SetRow(TableRef table, ICorrelatedIds rowData)
        {
            throw new NotSupportedException();
        }

        public int UpdateRow(TableRef table, ICorrelatedIds rowData)
        {
            throw new NotSupportedException();
        }

        public HashSet<int> SetRows(TableRef table, IEnumerable<ICorrelatedIds> rowDatas)
        {
            throw new NotSupportedException();
        }

        public void SetPanRows(TableRef table, IDictionary<string, int> docIds)
        {
            throw new NotSupportedException();
        }

        public HashSet<int> UpdateRows(TableRef table, IEnumerable<ICorrelatedIds> rowDatas)
        {
            throw new NotSupportedException();
        }

        public void DeleteDatabase()
        {
            throw new NotSupportedException();
        }

        public bool CheckDatabaseIntegrity()
        {
            throw new NotSupportedException();
        }

        public bool CheckDatabaseData()
        {
            throw new NotSupportedException();
        }

        public int DeleteRow(TableRef table, ICommonUpdateInstruction rowData)
        {
            throw new NotSupportedException();
        }

        public int DeleteRows(IEnumerable<ICommonUpdateInstruction> rowDatas)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IResource> GetResourcesByType(ResourceType resourceType)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IResource> GetAboutResources(IEnumerable<int> ids)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clearing tables throws as well, in both the TableRef and the generic form.
        /// </summary>
        public void ClearTable(TableRef table)
        {
            throw new NotSupportedException();
        }

        public void ClearTable<T>() where T : IBasicModel, new()
        {
            throw new NotSupportedException();
        }

        public Dictionary<int, IList<KeyValuePair<TableRef, byte[]>>> GetTable(TableRef table)
        {
            throw new NotSupportedException();
        }

        public void IntegrateHeaders(IEnumerable<ICorrelatedIds> rowData)
        {
            throw new NotSupportedException();
        }

        public void StoreHeaders()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Rekeying and encrypting are refused too, so no member here changes the key the file was
        /// opened with.
        /// </summary>
        public void RekeyDatabse(string newKey, string oldKey)
        {
            throw new NotSupportedException();
        }

        public void EncryptDatabase(string oldDBPath, string newDBPath, string newDBKey)
        {
            throw new NotSupportedException();
        }

        public HashSet<int> SetConflictedRows(TableRef table, IEnumerable<ICorrelatedIds> rowDatas)
        {
            throw new NotSupportedException();
        }

        public void IndexTerms()
        {
            throw new NotSupportedException();
        }

        public void ClearLastPositions()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Even this check throws rather than answering false, so tables cannot be probed through
        /// this object.
        /// </summary>
        public bool TableHasRows(TableRef table)
        {
            throw new NotSupportedException();
        }
    }
}
