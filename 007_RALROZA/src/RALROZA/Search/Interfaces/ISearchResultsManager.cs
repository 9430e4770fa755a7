/*
 * Declares the holder of search results for a book supplied through LoadBook. DoSearch takes a
 * main and a community IComplexToken. Result lists, a TOC map, hit positions, hit notes and
 * spineless hits are read per header.
 */
using System.Collections.Generic;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Community;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Interfaces
{
    public interface ISearchResultsManager
    {
        Dictionary<int, IExtendedHeader> TocResults { get; set; }
        /// <summary>
        /// Three result lists sit side by side: head, spined and ranked.
        /// </summary>
        List<IExtendedHeader> headResults { get; }
        List<IExtendedHeader> spinedResults { get; }
        List<IExtendedHeader> rankedResults { get; }
        HashSet<int> Results { get; }
        void LoadBook(IBookClass book);

        /// <summary>
        /// The second argument is a separate community token, alongside the IsCommunity flag on
        /// IComplexToken.
        /// </summary>
        IEnumerable<IExtendedHeader> DoSearch(IComplexToken complexToken, IComplexToken communityComplexToken);

        int PrevHitDoc(int currentHeadId, bool wrapAround);

        int NextHitDoc(int currentHeadId, bool wrapAround);
        IEnumerable<IRange> GetHighlightRangesForHeader(IHeader header, IEnumerable<ITermToDoc> contentForDoc);
        double GetScoreRevelancyFactor(double score);

        void ClearSearch();

        bool IsNoteHit(int headerId, int annoId);
        IComplexToken ComplexToken { get; set; }
        IEnumerable<int> GetHeaderHitPositions(int headId);
        IEnumerable<ScorableNote> GetHeaderHitNotes(int headId);
        /// <summary>
        /// Returns ranges for a header from a set of positions and IIntValuePair positioned terms.
        /// </summary>
        IEnumerable<IRange> GetHighlightRangeForPositionedTerms(int headId, IEnumerable<int> positions, IEnumerable<IIntValuePair> positionedTerms);
        int GetHeaderHitTermCount(int headId);
        HashSet<int> GetSpinelessHitsForHeader(int ownerId);

        List<IUserFormSubmissionViewModel> userFormResults { get; }
    }
}
