using System.Text;

using ProtoBuf;

using RALROZA.Common;

namespace RALROZA.Model
{
    /// <summary>
    /// One row change of an update: the table, the source row and the row it targets.
    /// </summary>
    [ProtoContract]
    public class UpdateInstruction : ICommonUpdateInstruction
    {
        [ProtoMember(1)]
        public TableRef TableId { get; set; }

        [ProtoMember(2)]
        public int rowSourceId { get; set; }

        [ProtoMember(3)]
        public int rowTargetId { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
