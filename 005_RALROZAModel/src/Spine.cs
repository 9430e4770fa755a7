using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model
{
    /// <summary>
    /// One step of the reading order: Id is the spine position, Document the header id.
    /// </summary>
    [ProtoContract]
    public class Spine : ISpine
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public int Document { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
