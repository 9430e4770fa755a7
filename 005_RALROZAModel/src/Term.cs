/*
 * A term row holding an id and its text, with the text indexed in SQLite. Ordering, equality and
 * hashing use Id alone.
 */
using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model
{
    [ProtoContract]
    public class Term : IntValuePair, ITerm
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public override int Id { get; set; }

        [ProtoMember(2), Indexed]
        public override string Value { get; set; }
    }
}
