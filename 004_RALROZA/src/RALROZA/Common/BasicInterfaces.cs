/*
 * Declares row serialization and row lookup contracts keyed by TableRef, and a base request
 * interface whose Check default throws NotSupportedException unless an implementer supplies its
 * own. It also declares a flags enum that, inside RALROZA.Common, hides System.StringSplitOptions
 * for unqualified uses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.Json.Serialization;

namespace RALROZA.Common
{
    public interface IRowSerializer
    {
        byte[] Serialize(TableRef table, IModel model);
        IModel Deserialize(TableRef table, byte[] model);

    }

    public interface ITableRowResolver
    {
        Task<IEnumerable<ICorrelatedIds>> GetRows(Guid session, Guid version, uint MaxBytes, IEnumerable<int> RequestRowIds, TableRef requestRowTables);
        bool SetRows(Guid session, Guid version, IEnumerable<ICorrelatedIds> Rows, TableRef requestRowTables);
    }

    public interface ITerminalRequest
    {
        StatusCode Check() => throw new NotSupportedException();
    }

    [Flags]
    public enum StringSplitOptions
    {
        None = 0,
        Camel = 1,
        Uppercase = 1 << 1,
        Numeric = 1 << 2,
        Bitwise = 1 << 4,
    }
}
