using RALROZA.Common;

namespace RALROZA.Utility
{
    /// <summary>
    /// A range of content from a start Position to an end Position, ordered by start, then end.
    /// </summary>
    public class ContentRange : IRange
    {
        public Position Start { get; set; }
        public Position End { get; set; }

        public int CompareTo(IRange other)
        {
            if (other == null)
                return 1;
            int c = Start.CompareTo(other.Start);
            return c != 0 ? c : End.CompareTo(other.End);
        }

        public virtual object Clone()
        {
            return new ContentRange { Start = Start?.Clone(), End = End?.Clone() };
        }
    }
}
