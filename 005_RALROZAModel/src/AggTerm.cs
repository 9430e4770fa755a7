using System.Collections.Generic;
using System.Linq;
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;

namespace RALROZA.Model
{
    /// <summary>
    /// A term with every header it occurs in; the header ids are stored packed in HeadIdsValue.
    /// </summary>
    [ProtoContract]
    public class AggTerm : ICommonAggTerm
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public string Value { get; set; }

        [ProtoMember(3)]
        public byte[] HeadIdsValue
        {
            get { return PackedInts.Pack(HeadIds); }
            set { HeadIds = new HashSet<int>(PackedInts.Unpack(value)); }
        }

        [Ignore]
        public HashSet<int> HeadIds { get; set; } = new HashSet<int>();

        public int CompareTo(IIntValuePair other)
        {
            return other == null ? 1 : Id.CompareTo(other.Id);
        }

        public bool Equals(IIntValuePair other)
        {
            return other != null && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
