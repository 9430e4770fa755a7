/*
 * Holds one compiled query part as per-header hit data: ranges grouped by range grouping id and
 * then header id, a score per header, term ids and bare hit headers. The compiler fills it through
 * AddPositionInHeader, SetHeaderScore and AddNoteInHeader, which all go through ScoreFor so each
 * header's entry is a ScoreData that can be changed in place. Each set operation builds a header
 * set with Headers, prunes this token with Keep and pulls in the other token's data with Add. The
 * forms without With run the same steps on a Clone, so the receiver keeps its data.
 */
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Search.Interfaces;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation
{
    /// <summary>
    /// A formatted query token and, once compiled, its result: the hit ranges and scores per
    /// header. The set operations work per header; the With forms change this token.
    /// </summary>
    public class ComplexToken : IComplexToken
    {
        /// <summary>
        /// Kept behind QueryTokens so that each assignment recounts CharacterCount; adding to the
        /// returned list does not recount it.
        /// </summary>
        private List<IQueryToken> queryTokens = new List<IQueryToken>();

        public Dictionary<int, Dictionary<int, string>> RelatedTermsForRangeGrouping { get; set; } = new Dictionary<int, Dictionary<int, string>>();
        /// <summary>
        /// Outer key is the range grouping id, inner key the header id; a header listed under any
        /// grouping counts as hit, even with an empty list.
        /// </summary>
        public Dictionary<int, Dictionary<int, List<IHitConnectorRange>>> RangesByRangeGroupingThenHeaders { get; set; } = new Dictionary<int, Dictionary<int, List<IHitConnectorRange>>>();
        public Dictionary<int, IScoreData> ScoreDataByHeader { get; set; } = new Dictionary<int, IScoreData>();
        public bool IsCommunity { get; set; }
        public int CharacterCount { get; private set; }
        public HashSet<int> Terms { get; set; } = new HashSet<int>();
        public ParseResult ParseState { get; set; }
        /// <summary>
        /// Keep replaces this set with the header set it keeps, so after a set operation it holds
        /// every hit header, ranged or not.
        /// </summary>
        public HashSet<int> HitDocs { get; set; } = new HashSet<int>();

        /// <summary>
        /// Setting the list recounts the characters the token covers in the query.
        /// </summary>
        public List<IQueryToken> QueryTokens
        {
            get { return queryTokens; }
            set
            {
                // A null list becomes empty so the sum and Clone have a list; e.g. tokens "new", "
                // ", "york" give CharacterCount 8.
                queryTokens = value ?? new List<IQueryToken>();
                CharacterCount = queryTokens.Sum(x => x.Token.Length);
            }
        }

        public ComplexToken()
        {
        }

        public ComplexToken(ParseResult result)
        {
            ParseState = result;
        }

        public ComplexToken(List<IQueryToken> format, ParseResult result)
        {
            QueryTokens = format;
            ParseState = result;
        }

        public ComplexToken Clone()
        {
            // One level deep: new list, set and dictionary containers but the same query token and
            // range objects; scores become fresh ScoreData through CombineScore with null.
            var clone = new ComplexToken(new List<IQueryToken>(QueryTokens), ParseState) { IsCommunity = IsCommunity };
            clone.Terms.UnionWith(Terms);
            clone.HitDocs.UnionWith(HitDocs);
            foreach (var related in RelatedTermsForRangeGrouping)
                clone.RelatedTermsForRangeGrouping.Add(related.Key, new Dictionary<int, string>(related.Value));
            foreach (var grouping in RangesByRangeGroupingThenHeaders)
                clone.RangesByRangeGroupingThenHeaders.Add(grouping.Key, grouping.Value.ToDictionary(x => x.Key, x => new List<IHitConnectorRange>(x.Value)));
            foreach (var score in ScoreDataByHeader)
                clone.ScoreDataByHeader.Add(score.Key, CombineScore(score.Value, null));
            return clone;
        }

        /// <summary>
        /// Adds the scores, merge counts and hit term counts, and joins positions and notes.
        /// </summary>
        public IScoreData CombineScore(IScoreData first, IScoreData second)
        {
            var combined = new ScoreData();
            // Null inputs are skipped, so CombineScore(x, null) copies x and CombineScore(null,
            // null) gives a zero score; scores 1.5 and 2.0 with merge counts 1 and 1 give 3.5 and
            // 2.
            foreach (var data in new[] { first, second })
            {
                if (data == null)
                    continue;
                combined.Score += data.Score;
                combined.MergeCount += data.MergeCount;
                combined.HitTermCount += data.HitTermCount;
                combined.Positions.UnionWith(data.HitIndexes);
                combined.NoteList.AddRange(data.Notes);
            }
            return combined;
        }

        /// <summary>
        /// Every header the token hits: those with ranges and those only counted in HitDocs.
        /// </summary>
        private HashSet<int> Headers()
        {
            // Ranges can name headers missing from HitDocs, so both are unioned.
            var headers = new HashSet<int>(HitDocs);
            foreach (var grouping in RangesByRangeGroupingThenHeaders.Values)
                headers.UnionWith(grouping.Keys);
            return headers;
        }

        /// <summary>
        /// Grouping dictionaries, Terms and related terms stay even when every header in them is
        /// dropped.
        /// </summary>
        private void Keep(HashSet<int> headers)
        {
            foreach (var grouping in RangesByRangeGroupingThenHeaders.Values)
                foreach (var header in grouping.Keys.Where(x => !headers.Contains(x)).ToList())
                    grouping.Remove(header);
            foreach (var header in ScoreDataByHeader.Keys.Where(x => !headers.Contains(x)).ToList())
                ScoreDataByHeader.Remove(header);
            HitDocs = headers;
        }

        /// <summary>
        /// Ranges and scores are copied only for headers in the set, but related terms and Terms in
        /// full; a range the list already contains is not added twice, and the other's related term
        /// text replaces this token's under the same key.
        /// </summary>
        private void Add(IComplexToken other, HashSet<int> headers)
        {
            foreach (var grouping in other.RangesByRangeGroupingThenHeaders)
            {
                if (!RangesByRangeGroupingThenHeaders.TryGetValue(grouping.Key, out var mine))
                {
                    mine = new Dictionary<int, List<IHitConnectorRange>>();
                    RangesByRangeGroupingThenHeaders.Add(grouping.Key, mine);
                }
                foreach (var header in grouping.Value.Where(x => headers.Contains(x.Key)))
                {
                    if (!mine.TryGetValue(header.Key, out var ranges))
                        mine.Add(header.Key, ranges = new List<IHitConnectorRange>());
                    ranges.AddRange(header.Value.Where(x => !ranges.Contains(x)));
                }
            }
            foreach (var score in other.ScoreDataByHeader.Where(x => headers.Contains(x.Key)))
            {
                // A header this token lacks gives null here, so CombineScore just copies the
                // other's score.
                ScoreDataByHeader.TryGetValue(score.Key, out var mine);
                ScoreDataByHeader[score.Key] = CombineScore(mine, score.Value);
            }
            foreach (var related in other.RelatedTermsForRangeGrouping)
            {
                if (!RelatedTermsForRangeGrouping.TryGetValue(related.Key, out var mine))
                    RelatedTermsForRangeGrouping.Add(related.Key, mine = new Dictionary<int, string>());
                foreach (var term in related.Value)
                    mine[term.Key] = term.Value;
            }
            Terms.UnionWith(other.Terms);
        }

        public void IntersectWith(IComplexToken other, IBookClass book)
        {
            // other must be a ComplexToken for the cast. Example: this hits {1,2,3}, other
            // {2,3,4}: Keep prunes this to {2,3}, then Add brings in other's ranges for 2 and 3
            // and sums the scores per header.
            var headers = Headers();
            headers.IntersectWith(((ComplexToken)other).Headers());
            Keep(headers);
            Add(other, headers);
        }

        public IComplexToken Intersect(IComplexToken other, IBookClass book)
        {
            // Working on a clone leaves this token's containers unchanged, though the range
            // objects are shared with the result.
            var result = Clone();
            result.IntersectWith(other, book);
            return result;
        }

        public void MergeWith(IComplexToken other, IBookClass book)
        {
            // The union becomes HitDocs; Add gets other's own header set so all its data is
            // copied, and nothing of this token is pruned.
            var headers = Headers();
            var otherHeaders = ((ComplexToken)other).Headers();
            headers.UnionWith(otherHeaders);
            HitDocs = headers;
            Add(other, otherHeaders);
        }

        public IComplexToken Merge(IComplexToken other, IBookClass book)
        {
            var result = Clone();
            result.MergeWith(other, book);
            return result;
        }

        public void ExceptWith(IComplexToken other, IBookClass book)
        {
            var headers = Headers();
            // A null other removes nothing; Keep still runs, so HitDocs ends up listing every
            // header that has ranges. Example: {1,2,3} except {2} keeps 1 and 3.
            if (other != null)
                headers.ExceptWith(((ComplexToken)other).Headers());
            Keep(headers);
        }

        public IComplexToken Except(IComplexToken token2, IBookClass book)
        {
            var result = Clone();
            result.ExceptWith(token2, book);
            return result;
        }

        private ScoreData ScoreFor(int headId)
        {
            // A missing entry, or one of another IScoreData type, is replaced by a ScoreData copy
            // so changes made through the result reach the stored entry; a missing one starts at
            // zero.
            if (!ScoreDataByHeader.TryGetValue(headId, out var data) || !(data is ScoreData))
            {
                data = CombineScore(data, null);
                ScoreDataByHeader[headId] = data;
            }
            return (ScoreData)data;
        }

        public void AddPositionInHeader(int headId, int position)
        {
            ScoreFor(headId).Positions.Add(position);
        }

        public void AddPositionInHeader(int headId, IEnumerable<int> positions)
        {
            ScoreFor(headId).Positions.UnionWith(positions);
        }

        public void SetHeaderScore(int headId, double score, int hitTermScore)
        {
            var data = ScoreFor(headId);
            data.Score = score;
            // Overwrites score and counts but keeps positions and notes already gathered;
            // MergeCount restarts at 1 and CombineScore sums it on later merges.
            data.MergeCount = 1;
            data.HitTermCount = hitTermScore;
        }

        public void AddNoteInHeader(int headId, int noteId, int anchorTerm, IEnumerable<int> content, IEnumerable<int> hitIndexes)
        {
            ScoreFor(headId).NoteList.Add(new ScorableNote { NoteId = noteId, AnchorTerm = anchorTerm, Content = content, HitIndexes = hitIndexes });
        }
    }
}
