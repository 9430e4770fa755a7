using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model
{
    /// <summary>
    /// Maps a persistent document key (Value) to the header id of this build.
    /// </summary>
    [ProtoContract]
    public class TitleDocIdRef : ITitleDocIdRef
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public string Value { get; set; }

        [ProtoMember(3)]
        public int HeadId { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
