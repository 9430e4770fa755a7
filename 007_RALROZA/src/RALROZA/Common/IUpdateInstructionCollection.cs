/*
 * Collects update instructions keyed by update action: AddAction records a target row, source and
 * table, while Fetch reads them back by action and table, and the indexer by action alone.
 */
using System.Collections.Generic;


namespace RALROZA.Common
{
    public interface IUpdateInstructionCollection 
    {
        void AddAction(UpdateAction action, int targetRowId, int targetSourceId, TableRef tableRef);

        IEnumerable<ICommonUpdateInstruction> Fetch(UpdateAction action, TableRef table);

        IEnumerable<ICommonUpdateInstruction> this[UpdateAction action] { get; }
    }
}
