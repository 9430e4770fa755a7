/*
 * Declares a disposable contract for storing rows by TableRef. It covers single and batch writes,
 * updates, deletes and conflicted writes, whole-table reads, database checks, rekeying, and
 * encryption into a new file path. Batch calls return a HashSet<int> where single calls return an
 * int. GetTable maps each int row id to a list of table and byte-array pairs. Because the contract
 * extends IDisposable, whoever obtains an instance must dispose it.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;
using System;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.ComPipeline
{
    public interface IComPipeLine : IDisposable
    {
        IModel GetRow(TableRef table, int rowId);
        int SetRow(TableRef table, ICorrelatedIds rowData);
        int UpdateRow(TableRef table, ICorrelatedIds rowData);
        HashSet<int> SetRows(TableRef table, IEnumerable<ICorrelatedIds> rowDatas);
        void SetPanRows(TableRef table, IDictionary<string, int> docIds);
        HashSet<int> UpdateRows(TableRef table, IEnumerable<ICorrelatedIds> rowDatas);
        void DeleteDatabase();
        bool CheckDatabaseIntegrity();
        bool CheckDatabaseData();
        int DeleteRow(TableRef table, ICommonUpdateInstruction rowData);
        int DeleteRows(IEnumerable<ICommonUpdateInstruction> rowDatas);
        IEnumerable<IResource> GetResourcesByType(ResourceType resourceType);
        IEnumerable<IResource> GetAboutResources(IEnumerable<int> ids);
        void ClearTable(TableRef table);
        /// <summary>
        /// This overload picks the table from the type parameter instead of a TableRef; T must
        /// implement IBasicModel and have a parameterless constructor.
        /// </summary>
        void ClearTable<T>() where T : IBasicModel, new();
        Dictionary<int, IList<KeyValuePair<TableRef, byte[]>>> GetTable(TableRef table);
        void IntegrateHeaders(IEnumerable<ICorrelatedIds> rowData);
        void StoreHeaders();
        void RekeyDatabse(string newKey, string oldKey);
        void EncryptDatabase(string oldDBPath, string newDBPath, string newDBKey);
        HashSet<int> SetConflictedRows(TableRef table, IEnumerable<ICorrelatedIds> rowDatas);
        void IndexTerms();
        void ClearLastPositions();
        bool TableHasRows(TableRef table);
    }
}
