/*
 * Collects update instructions in a dictionary keyed by action. AddAction appends to that action's
 * list, and the indexer and Fetch read them back. An action that was never added yields an empty
 * sequence rather than an error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ProtoBuf;

using RALROZA.Common;

namespace RALROZA.Model
{
    /// <summary>
    /// The row changes of an update, grouped by action.
    /// </summary>
    [ProtoContract]
    public class UpdateInstructionCollection : IUpdateInstructionCollection, IModel
    {
        [ProtoMember(1)]
        public Dictionary<UpdateAction, List<UpdateInstruction>> Instructions { get; set; } = new Dictionary<UpdateAction, List<UpdateInstruction>>();

        /// <summary>
        /// targetRowId fills rowTargetId and targetSourceId fills rowSourceId. Repeating a call
        /// adds a duplicate entry, since nothing is checked for existing ones.
        /// </summary>
        public void AddAction(UpdateAction action, int targetRowId, int targetSourceId, TableRef tableRef)
        {
            if (!Instructions.TryGetValue(action, out var list))
                Instructions[action] = list = new List<UpdateInstruction>();
            list.Add(new UpdateInstruction { TableId = tableRef, rowTargetId = targetRowId, rowSourceId = targetSourceId });
        }

        /// <summary>
        /// Example: after AddAction(a, 5, 3, t) and AddAction(a, 6, 4, u), Fetch(a, t) yields one
        /// instruction with target 5 and source 3.
        /// </summary>
        public IEnumerable<ICommonUpdateInstruction> Fetch(UpdateAction action, TableRef table)
        {
            return this[action].Where(X => X.TableId == table);
        }

        public IEnumerable<ICommonUpdateInstruction> this[UpdateAction action]
        {
            get { return Instructions.TryGetValue(action, out var list) ? list : Enumerable.Empty<UpdateInstruction>(); }
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
