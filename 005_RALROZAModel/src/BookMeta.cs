/*
 * A name-value row of book metadata, stored in SQLite with Name indexed and sent as protobuf;
 * Dispose and AppendToStringBuilder do nothing.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;

namespace RALROZA.Model
{
    [ProtoContract]
    public class BookMeta : ICommonBookMeta
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string Value { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
