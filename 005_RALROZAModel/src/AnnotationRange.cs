/*
 * Stores the span one annotation covers in one document as four int columns. Start and End are
 * computed Position views over those columns; both SQLite and protobuf ignore them, so only the
 * columns persist. Ranges order by Start, and a tie falls to End.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.UserContent;

namespace RALROZA.Model
{
    /// <summary>
    /// The part of one document an annotation covers, in term positions.
    /// </summary>
    [ProtoContract]
    public class AnnotationRange : IAnnotationRange
    {
        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2), Indexed]
        public int AnnoId { get; set; }

        [ProtoMember(3), Indexed]
        public int DocId { get; set; }

        [ProtoMember(4)]
        public int Spine { get; set; }

        [ProtoMember(5)]
        public int StartTerm { get; set; }
        [ProtoMember(6)]
        public int StartChar { get; set; }
        [ProtoMember(7)]
        public int EndTerm { get; set; }
        [ProtoMember(8)]
        public int EndChar { get; set; }

        [Ignore]
        public Position Start
        {
            get { return new Position(StartTerm, StartChar); }
            // Setting writes both columns; the getter builds a new Position on each call, so
            // changing a returned Position leaves the row as it was.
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
            // A shallow copy is enough: every stored member is an int, so the copy shares nothing
            // with the source.
            return MemberwiseClone();
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
