using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Model
{
    /// <summary>
    /// One occurrence of a term in a header's document at a 0-based term position.
    /// </summary>
    [ProtoContract]
    public class TermToDoc : ITermToDoc
    {
        public void Dispose()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(1), Indexed(Name = "TermToDoc_HeadId")]
        public int HeadId { get; set; }

        [ProtoMember(2), Indexed(Name = "TermToDoc_TermId")]
        public int TermId { get; set; }

        [ProtoMember(3)]
        public int Position { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
