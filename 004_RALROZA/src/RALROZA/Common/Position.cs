/*
 * Represents a location as a term index plus a character offset within that term, ordered first by
 * term and then by character. Equality and the relational operators all go through CompareTo, and
 * two shared static positions with term index -1 serve as the start and end markers.
 */
using System;

namespace RALROZA.Common
{
    public class Position : IComparable<Position>, IEquatable<Position>
    {
        private const int ABSOLUTE_START_INDEX = -1;
        private const int ABSOLUTE_END_INDEX = -1;

        private int termIndex;
        private int termCharacterIndex;

        /// <summary>
        /// Defaults to term 0, character 0.
        /// </summary>
        public Position() : this(0, 0)
        {
        }

        public Position(int index, int charIndex)
        {
            TermIndex = index;
            TermCharacterIndex = charIndex;
        }

        public int TermIndex
        {
            get
            {
                return termIndex;
            }
            set
            {
                termIndex = value;
            }
        }

        public int TermCharacterIndex
        {
            get
            {
                return termCharacterIndex;
            }
            set
            {
                termCharacterIndex = value;
            }
        }

        public Position Clone()
        {
            return new Position(TermIndex, TermCharacterIndex);
        }

        /// <summary>
        /// Any position ranks above null. For example, comparing (2,5) with (2,9) ties on the term
        /// index, so the character offsets decide and the result is negative.
        /// </summary>
        public int CompareTo(Position a)
        {
            if (a == null)
                return 1;
            int c = TermIndex.CompareTo(a.TermIndex);
            if (c != 0)
                return c;
            return TermCharacterIndex.CompareTo(a.TermCharacterIndex);
        }

        /// <summary>
        /// Equality is by value through CompareTo, so a null argument is never equal.
        /// </summary>
        public bool Equals(Position a)
        {
            return CompareTo(a) == 0;
        }

        public override string ToString()
        {
            return string.Format("[TermIndex = {0}; CharacterIndex = {1};]", TermIndex, TermCharacterIndex);
        }

        /// <summary>
        /// The left operand must be non-null because CompareTo is called on it, while a null right
        /// operand counts as the smallest value.
        /// </summary>
        public static bool operator <(Position a, Position b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator >(Position a, Position b)
        {
            return a.CompareTo(b) > 0;
        }

        public static bool operator <=(Position a, Position b)
        {
            return a.CompareTo(b) <= 0;
        }

        public static bool operator >=(Position a, Position b)
        {
            return a.CompareTo(b) >= 0;
        }

        /// <summary>
        /// A term index of -1 places this before every position with a non-negative term index.
        /// </summary>
        public static Position AbsoluteStart = new Position(ABSOLUTE_START_INDEX, 0);
        public static Position AbsoluteEnd = new Position(ABSOLUTE_END_INDEX, 0);
    }
}
