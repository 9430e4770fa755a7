using System.Text;

using RALROZA.Common;

namespace RALROZA.Model
{
    /// <summary>
    /// A row that is an id/value pair: ordered, compared and hashed by Id alone. Each row class
    /// declares Id and Value with its own protobuf and SQLite attributes.
    /// </summary>
    public abstract class IntValuePair : IIntValuePair
    {
        public abstract int Id { get; set; }

        public abstract string Value { get; set; }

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
