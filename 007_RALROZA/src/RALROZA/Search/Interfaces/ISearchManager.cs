/*
 * Declares the search entry point. It parses a query string into a ParseResult, runs it to get
 * IExtendedHeader results, steps between hit documents, and fetches scores, highlight ranges and
 * note or highlight hits.
 */
using System;
using System.Collections.Generic;
using RALROZA.Common;
using RALROZA.Model;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Utility.Enums;

namespace RALROZA.Search.Interfaces
{
    public interface ISearchManager
    {
        IEnumerable<int> HeaderFilter { get; set; }

        IEnumerable<IExtendedHeader> DoSearch();

        ParseResult ParseSearch(String searchQuery);

        String GetActiveQuery();

        void ClearActiveQuery();

        void QueryInsert(IIntValuePair replaceToken);

        /// <summary>
        /// Both stepping calls take the current header id and a wrapAround flag, and return an int.
        /// </summary>
        int NextHitDoc(int currentHeadId, bool wrapAround);

        int PrevHitDoc(int currentHeadId, bool wrapAround);

        /// <summary>
        /// The score comes back as a decimal here, while
        /// ISearchResultsManager.GetScoreRevelancyFactor works in double.
        /// </summary>
        decimal GetScoreForHeader(Model.Interfaces.MetaContent.IHeader header);

        IEnumerable<IRange> GetHighlightRangesForHeader(IHeader header);

        IEnumerable<IIntValuePair> ListOptions { get; }

        int PredictionOrProblemIndex { get; }

        ParseResult LastParse { get; }

        List<IExtendedHeader> Results { get; }
        Dictionary<int, IExtendedHeader> TocResults { get; }
        List<int> FullResults { get; }

        List<int> HeadIdContainsHighlighting { get; }

        String Diagnostics();

        /// <summary>
        /// All four calls take a document id and an annotation id. Two return a bool and two return
        /// the matching ranges.
        /// </summary>
        bool isNoteHit(int docId, int annoId);
        bool isHighlightHit(int docId, int annoId);
        IEnumerable<IRange> GetNoteHits(int docId, int annoId);
        IEnumerable<IRange> GetHighLightHits(int docId, int annoId);
    }
}
