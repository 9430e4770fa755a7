using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System.Collections.Generic;

namespace RALROZA.Model
{
    /// <summary>
    /// The term ids of one header's title in order (Id is the header id).
    /// </summary>
    [ProtoContract]
    public class MetaTitle : ICommonMetaTitle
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
        public int[] Content { get; set; } = new int[0];

        [Ignore]
        public IEnumerable<ICommonTermToTitle> TermToTitles { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
