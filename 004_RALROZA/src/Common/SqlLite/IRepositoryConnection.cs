/*
 * Storage connection contract for declaring per-type storage, inserting rows, running commands,
 * reading column extremes and querying typed rows, with Close ending the connection.
 */
using System.Linq.Expressions;

namespace Common.SqlLite
{
    public interface IRepositoryConnection
    {
        void InsertStatement(string insertInstruction, object[] insertMembers);

        void DeclareStorage(Type type);

        void ExecuteCommand<T>(string commandText, params object[] parameters);

        void Close();

        /// <summary>
        /// Both extreme lookups take the row type and a column name, and return the value as an
        /// int.
        /// </summary>
        int GetMaxColumnValue(Type type, string columName);

        int GetMinColumnValue(Type type, string columName);

        /// <summary>
        /// The new() constraint lets implementations build each returned row with a parameterless
        /// constructor. GetRangeWhere receives its filter as a LINQ expression tree rather than a
        /// compiled delegate.
        /// </summary>
        IEnumerable<T> GetRangeWhere<T>(Expression<Func<T, bool>> predExpr) where T : new();

        IEnumerable<T> GetTable<T>() where T : new();

        IEnumerable<TSource> GetValuesIn<TSource, TKey>(IEnumerable<TKey> collection, string propertyName) where TSource : new();
    }
}
