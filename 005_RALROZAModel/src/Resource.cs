/*
 * A stored resource: a binary payload keyed by an integer id, usable both as a protobuf message
 * and as a SQLite row.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model
{
    [ProtoContract]
    public class Resource : IResource
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public int Id { get; set; }

        [ProtoMember(2)]
        public byte[] Value { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
