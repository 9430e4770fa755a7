/*
 * Pairs a TableRef with an int maximum, written to protobuf as members 1 and 2; TableShells keeps
 * a list of these.
 */
using System.Text;
using RALROZA.Common;
using ProtoBuf;
namespace RALROZA.Model
{
    [ProtoContract]
    public class TablShel : ITableShell
    {
        /// <summary>
        /// protobuf-net needs a parameterless constructor to create instances when reading.
        /// </summary>
        public TablShel() { }
        /// <summary>
        /// Copies both values from any ITableShell, turning another implementation into a TablShel.
        /// </summary>
        public TablShel(ITableShell tableShell) 
        {
            TableId = tableShell.TableId; 
            TableMax = tableShell.TableMax;
        }
        public TablShel(TableRef tableId, int tableMax) 
        {
            TableId = tableId;
            TableMax = tableMax;
        }
        [ProtoMember(1)]
        public TableRef TableId { get; set; }
        [ProtoMember(2)]
        public int TableMax { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
            throw new NotImplementedException();
        }
    }
}
