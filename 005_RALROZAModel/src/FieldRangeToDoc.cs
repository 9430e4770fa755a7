/*
 * Stores a field's span in one document as four int columns, persisted in SQLite and protobuf.
 * Start and End are computed Position views over those columns. DocId and FieldId are indexed, and
 * comparison orders by Start, then by End, as AnnotationRange does.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System;

namespace RALROZA.Model
{
    /// <summary>
    /// Where a field runs inside one document, from a start term and character to an end term and character.
    /// </summary>
    [ProtoContract]
    public class FieldRangeToDoc : ICommonFieldRangeToDoc
    {
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public int DocId { get; set; }

        [ProtoMember(3), Indexed]
        public int FieldId { get; set; }

        [ProtoMember(4)]
        public int StartTerm { get; set; }
        [ProtoMember(5)]
        public int StartChar { get; set; }
        [ProtoMember(6)]
        public int EndTerm { get; set; }
        [ProtoMember(7)]
        public int EndChar { get; set; }

        [Ignore]
        public Position Start
        {
            get { return new Position(StartTerm, StartChar); }
            // Setting writes both columns; each get builds a new Position from them.
            set { StartTerm = value.TermIndex; StartChar = value.TermCharacterIndex; }
        }

        [Ignore]
        public Position End
        {
            get { return new Position(EndTerm, EndChar); }
            set { EndTerm = value.TermIndex; EndChar = value.TermCharacterIndex; }
        }

        public int CompareTo(IRange other)
        {
            // A null other sorts first.
            if (other == null)
                return 1;
            int c = Start.CompareTo(other.Start);
            return c != 0 ? c : End.CompareTo(other.End);
        }

        public object Clone()
        {
            // A shallow copy is enough, since every stored member is an int.
            return MemberwiseClone();
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
