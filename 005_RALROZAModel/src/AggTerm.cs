using System.Collections.Generic;
using System.Linq;

using ProtoBuf;
using SQLite;

using RALROZA.Common;

namespace RALROZA.Model
{
    /// <summary>
    /// A term with every header it occurs in; the header ids are stored packed in HeadIdsValue.
    /// </summary>
    [ProtoContract]
    public class AggTerm : IntValuePair, ICommonAggTerm
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public override int Id { get; set; }

        [ProtoMember(2), Indexed]
        public override string Value { get; set; }

        [ProtoMember(3)]
        public byte[] HeadIdsValue
        {
            get { return PackedInts.Pack(HeadIds); }
            set { HeadIds = new HashSet<int>(PackedInts.Unpack(value)); }
        }

        [Ignore]
        public HashSet<int> HeadIds { get; set; } = new HashSet<int>();
    }
}
