using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;

namespace RALROZA.Model
{
    /// <summary>
    /// The text of one header's document; its Id is the header id.
    /// </summary>
    [ProtoContract]
    public class Document : ICommonDocument
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Value { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
