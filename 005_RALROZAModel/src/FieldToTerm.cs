using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System.Collections.Generic;

namespace RALROZA.Model
{
    /// <summary>
    /// The terms found inside one field (Id is the field id); stored packed in Value.
    /// </summary>
    [ProtoContract]
    public class FieldToTerm : ICommonFieldToTerm
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public int Id { get; set; }

        [ProtoMember(2)]
        public byte[] Value
        {
            get { return PackedInts.Pack(TermIds); }
            set { TermIds = new HashSet<int>(PackedInts.Unpack(value)); }
        }

        [Ignore]
        public HashSet<int> TermIds { get; set; } = new HashSet<int>();

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
