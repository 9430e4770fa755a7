using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model
{
    [ProtoContract]
    public class Term : ITerm
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public string Value { get; set; }

        public int CompareTo(IIntValuePair other)
        {
            return other == null ? 1 : Id.CompareTo(other.Id);
        }

        public bool Equals(IIntValuePair other)
        {
            return other != null && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
