/*
 * Describes a resource by id with a title, a description and a type. It works as a protobuf
 * message and as a SQLite row whose Title column is indexed for lookup.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.MetaContent;

namespace RALROZA.Model
{
    [ProtoContract]
    public class ResourceMeta : IResourceMeta
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public string Title { get; set; }

        [ProtoMember(3)]
        public string Description { get; set; }

        [ProtoMember(4)]
        public ResourceType Type { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
