/*
 * Declares a search token that holds results per header: positions grouped by range grouping and
 * header, score data by header, hit documents, terms and query tokens. It offers set operations
 * that combine two tokens against an IBookClass.
 */
using System.Collections.Generic;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Interfaces
{
    public interface IComplexToken
    {
        Dictionary<int, Dictionary<int, string>> RelatedTermsForRangeGrouping { get; set; }
        /// <summary>
        /// The outer key is the range grouping and the inner key the header, as the name reads.
        /// Each value is a list of hit connector ranges.
        /// </summary>
        Dictionary<int, Dictionary<int, List<IHitConnectorRange>>> RangesByRangeGroupingThenHeaders { get; set; }
        Dictionary<int, IScoreData> ScoreDataByHeader { get; set; }
        bool IsCommunity { get; set; }
        int CharacterCount { get; }
        List<IQueryToken> QueryTokens { get; set; }
        HashSet<int> Terms { get; set; }
        ParseResult ParseState { get; set; }
        HashSet<int> HitDocs { get; set; }

        /// <summary>
        /// IntersectWith returns void, so it acts on this token, while Intersect returns an
        /// IComplexToken. MergeWith/Merge and ExceptWith/Except pair the same way.
        /// </summary>
        void IntersectWith(IComplexToken other, IBookClass book);

        IComplexToken Intersect(IComplexToken other, IBookClass book);

        IComplexToken Merge(IComplexToken other, IBookClass book);

        void MergeWith(IComplexToken other, IBookClass book);

        void ExceptWith(IComplexToken other, IBookClass book);

        IComplexToken Except(IComplexToken token2, IBookClass book);

        /// <summary>
        /// Two overloads add one position or many positions under a header id.
        /// </summary>
        void AddPositionInHeader(int headId, int position);

        void AddPositionInHeader(int headId, IEnumerable<int> positions);

        void SetHeaderScore(int headId, double score, int hitTermScore);

        void AddNoteInHeader(int headId, int noteId, int anchorTerm, IEnumerable<int> content, IEnumerable<int> hitIndexes);
    }
}
