using System;
using RALROZA.Search;

namespace RALROZA.Search.Implementation {
    /// <summary>
    /// Represents a token to resolve. Since some resolve tokens might be huge, they are stored with an interval instead of every single linear token.
    /// </summary>
    internal class ResolveToken : IComparable<ResolveToken>, IEquatable<ResolveToken> {
        /// <summary>
        /// The start of the interval
        /// </summary>
        internal int Start { get; set; }

        /// <summary>
        /// The end of the interval
        /// </summary>
        internal int End { get; set; }

        /// <summary>
        /// Creates the resolve token with one element inside the interval
        /// </summary>
        /// <param name="start">The start of the interval</param>
        internal ResolveToken(int start) : this(start, start) { }

        /// <summary>
        /// Creates the resolve token with two bounds that both may or may not be the same.
        /// </summary>
        /// <param name="start">The start of the interval</param>
        /// <param name="end">The end of the interval</param>
        internal ResolveToken(int start, int end) {
            Start = start; End = end;
        }

        public int CompareTo(ResolveToken other) {
            if(other == null) {
                // A null token compares as if its start were 0, so a token starting at 5 sorts
                // after null and one at -2 before it.
                return Start.CompareTo(0);
            }
            return Start.CompareTo(other.Start);
        }

        public bool Equals(ResolveToken other) {
            if(other == null) {
                return false;
            }
            // Equality rests on Start alone and End is ignored, so [3,9] equals [3,3].
            return GetHashCode() == other.GetHashCode();
        }

        public override int GetHashCode() {
            // Keep Start unchanged while the token is a key in a hashed collection.
            return Start;
        }
    }
}
