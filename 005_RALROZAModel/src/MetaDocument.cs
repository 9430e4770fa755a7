using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System.Collections.Generic;
using RALROZA.Model.Interfaces.MetaContent;

namespace RALROZA.Model
{
    /// <summary>
    /// The term ids of one header's document in order (Id is the header id), stored packed in MValue.
    /// </summary>
    [ProtoContract]
    public class MetaDocument : IMetaDocument
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public int Id { get; set; }

        [ProtoMember(2)]
        public byte[] MValue
        {
            get { return PackedInts.Pack(Content); }
            set { Content = PackedInts.Unpack(value); }
        }

        [Ignore]
        public IEnumerable<int> Content { get; set; } = new int[0];

        [Ignore]
        public IEnumerable<ICommonFieldRangeToDoc> Fields { get; set; }

        [Ignore]
        public IEnumerable<ICommonTermToDoc> TermToDocs { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
