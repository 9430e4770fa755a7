using System;

namespace RALROZA.Common
{
    /// <summary>
    /// Correlated IDs provide a mapping of a reference object to objects used for that
    /// table and row. 
    /// </summary>
    public interface ICorrelatedIds : IDisposable
    {
        /// <summary>
        /// Manipulate the unique row ID stored in any table.
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// The UIDs that correspond to <see cref="Id"/> in each table.
        /// </summary>
        byte[] this[TableRef tableReference] { get; set; }
    }
}
