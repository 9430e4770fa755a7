/*
 * Parses and runs the active query of one book and turns the ranked results into search headers
 * with excerpts. ParseSearch keeps the engine's parse in LastParse; DoSearch runs the engine over
 * HeaderFilter, passes the two resulting parts to the book's SearchResultsManager and reads ranked
 * headers, hit positions and scores back from it. Results, TOC results, scores, highlight ranges
 * and hit navigation all read that shared manager, so they reflect the last DoSearch until
 * ClearActiveQuery or a failed search clears it.
 */
using Interfaces.Views;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Search.Interfaces;
using RALROZA.Utility.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RALROZA.Search.Implementation
{
    /// <summary>
    /// Runs the active query of one book: parses it, searches the headers in HeaderFilter, ranks
    /// them through the book's SearchResultsManager and builds the search headers with their
    /// excerpts for the reader.
    /// </summary>
    public class SearchManager : ISearchManager
    {
        /// <summary>
        /// Passed as the range to GetTermsAroundPositionInHead for each excerpt.
        /// </summary>
        public const int EXCERPT_RANGE = 5;
        public const int MAX_EXCERPTS = 3;
        public const string PATH_SEPARATOR = " > ";
        public const int MAX_TITLE_LENGTH = 40;
        public const string TITLE_TRUNCATION = "...";

        private IBookClass book;
        private ParseEngine engine;

        /// <summary>
        /// The engine starts with an empty query and the filter covers every document, so DoSearch
        /// searches all headers until HeaderFilter is set.
        /// </summary>
        public SearchManager(IBookClass book, ILogManager logger)
        {
            this.book = book;
            engine = new ParseEngine("", logger, book);
            HeaderFilter = book.MetaContent.EveryDoc;
            SearchHeaders = new List<ISearchHeader>();
        }

        public IEnumerable<int> HeaderFilter { get; set; }

        /// <summary>
        /// The ranked results of the last search as the views show them.
        /// </summary>
        public List<ISearchHeader> SearchHeaders { get; private set; }

        public ParseResult LastParse { get; private set; }

        public List<IExtendedHeader> Results => book.SearchResultsManager.rankedResults;

        public Dictionary<int, IExtendedHeader> TocResults => book.SearchResultsManager.TocResults;

        public List<int> FullResults => book.SearchResultsManager.spinedResults.Select(x => x.Id).ToList();

        /// <summary>
        /// Character index where the last parsed token starts in the query.
        /// </summary>
        public int PredictionOrProblemIndex => engine.formattedTokens.Take(Math.Max(0, engine.formattedTokens.Count - 2)).Sum(x => x.CharacterCount);

        public ParseResult ParseSearch(string searchQuery)
        {
            LastParse = engine.Parse(searchQuery);
            return LastParse;
        }

        public string GetActiveQuery()
        {
            return engine.GetUnprefixedQuery();
        }

        public void ClearActiveQuery()
        {
            // Parsing an empty query resets the engine's state before the manager's results and
            // the headers are cleared.
            ParseSearch("");
            book.SearchResultsManager.ClearSearch();
            SearchHeaders.Clear();
        }

        public void QueryInsert(IIntValuePair replaceToken)
        {
            // The engine returns the query text with the token inserted; parsing it again keeps
            // LastParse in step with that text.
            ParseSearch(engine.QueryInsert(replaceToken));
        }

        public IEnumerable<IExtendedHeader> DoSearch()
        {
            SearchHeaders.Clear();
            // An invalid parse skips the engine; the filter is copied into a new set for each
            // search.
            var tokens = engine.IsValid ? engine.ProcessParseEngine(new HashSet<int>(HeaderFilter), CancellationToken.None) : null;
            if (tokens == null)
            {
                // Clearing the manager keeps TocResults and highlights from showing an older
                // search; the returned empty list is not the Results list.
                book.SearchResultsManager.ClearSearch();
                return new List<IExtendedHeader>();
            }
            book.SearchResultsManager.DoSearch(tokens.Item1, tokens.Item2);

            var ranked = book.SearchResultsManager.rankedResults;
            for (int index = 0; index < ranked.Count; index++)
            {
                var header = ranked[index];
                // Sorted so that covered, the last term shown, only grows and hits it has passed
                // can be skipped.
                var positions = book.SearchResultsManager.GetHeaderHitPositions(header.Id).OrderBy(x => x).ToList();
                var excerpts = new List<ContentExcerpt>();
                var covered = -1;
                var shown = 0;
                // One excerpt per hit that the excerpts before it do not already show.
                foreach (var position in positions.Where(x => x >= 0))
                {
                    // Hits inside words an earlier excerpt showed do not count toward
                    // MAX_EXCERPTS.
                    if (position <= covered)
                        continue;
                    // shown counts from zero, so three excerpts are built and a fourth new hit
                    // ends the loop. Example: hits 2, 4, 20, 40, 60 with excerpts ending at terms
                    // 7, 25 and 45: 4 is skipped, 60 stops the loop.
                    if (shown++ == MAX_EXCERPTS)
                        break;
                    covered = BuildExcerpt(header.Id, position, covered, positions, excerpts);
                }
                // The count after the excerpts is the hits past the last shown term, including
                // those cut off by MAX_EXCERPTS; in the example above it is 1.
                SearchHeaders.Add(new SearchHeader(index, header.Id, header.Rank, book.SearchResultsManager.GetScoreRevelancyFactor(header.Score),
                    book.SearchResultsManager.GetHeaderHitTermCount(header.Id), book.MetaContent.GetTitle(header.Id),
                    book.MetaContent.GetTitlePath("", header.Id, PATH_SEPARATOR, MAX_TITLE_LENGTH, TITLE_TRUNCATION),
                    excerpts, positions.Count(x => x > covered), 0, ranked.Count - 1, SearchHeaderType.Content));
            }
            return ranked;
        }

        /// <summary>
        /// Adds the words around one hit position that no earlier excerpt shows, cut into plain
        /// and highlighted pieces, and returns the last position they show.
        /// </summary>
        private int BuildExcerpt(int headId, int position, int covered, IEnumerable<int> positions, List<ContentExcerpt> pieces)
        {
            // Dropping terms up to covered keeps excerpts of one header from repeating a word.
            var terms = book.MetaContent.GetTermsAroundPositionInHead(headId, position, EXCERPT_RANGE).Where(x => x.Id > covered).ToList();
            // Each range's start TermIndex is compared with i below, so it is read as an index
            // into terms.
            var hits = new HashSet<int>(book.SearchResultsManager.GetHighlightRangeForPositionedTerms(headId, positions, terms).Select(x => x.Start.TermIndex));
            for (int i = 0; i < terms.Count; i++)
            {
                // pieces holds every excerpt of the header, so only its very first word has no
                // leading space.
                var separator = pieces.Count > 0 ? " " : "";
                // Spaces stay out of highlighted pieces: before a hit the space ends the plain
                // piece, after a hit it starts a new one. Example: "a b c" with b hit gives "a ",
                // highlighted "b", " c".
                if (separator.Length > 0 && (hits.Contains(i) || pieces.Last().IsHighlight))
                {
                    if (pieces.Last().IsHighlight)
                        pieces.Add(new ContentExcerpt { Content = separator });
                    else
                        pieces.Last().Content += separator;
                    separator = "";
                }
                if (!hits.Contains(i) && pieces.Count > 0 && !pieces.Last().IsHighlight)
                    pieces.Last().Content += separator + terms[i].Value;
                else
                    pieces.Add(new ContentExcerpt { Content = terms[i].Value, IsHighlight = hits.Contains(i) });
            }
            // With no new terms the hit position itself becomes covered, so that hit is not tried
            // again.
            return terms.Count > 0 ? terms.Max(x => x.Id) : position;
        }

        public int NextHitDoc(int currentHeadId, bool wrapAround)
        {
            return book.SearchResultsManager.NextHitDoc(currentHeadId, wrapAround);
        }

        public int PrevHitDoc(int currentHeadId, bool wrapAround)
        {
            return book.SearchResultsManager.PrevHitDoc(currentHeadId, wrapAround);
        }

        public decimal GetScoreForHeader(IHeader header)
        {
            // A TOC result's score is used in place of the header's own score.
            return (decimal)book.SearchResultsManager.GetScoreRevelancyFactor(TocResults.TryGetValue(header.Id, out var hit) ? hit.Score : header.Score);
        }

        public IEnumerable<IRange> GetHighlightRangesForHeader(IHeader header)
        {
            var token = book.SearchResultsManager.ComplexToken;
            // With no search token there is nothing to highlight.
            if (token == null)
                return new List<IRange>();
            return book.SearchResultsManager.GetHighlightRangesForHeader(header, book.MetaContent.GetAllOccurencesForHead(header.Id, token.Terms));
        }

        public bool isNoteHit(int docId, int annoId)
        {
            return book.SearchResultsManager.IsNoteHit(docId, annoId);
        }

        public IEnumerable<IIntValuePair> ListOptions => throw new NotSupportedException();

        public List<int> HeadIdContainsHighlighting => throw new NotSupportedException();

        public string Diagnostics()
        {
            throw new NotSupportedException();
        }

        public bool isHighlightHit(int docId, int annoId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRange> GetNoteHits(int docId, int annoId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IRange> GetHighLightHits(int docId, int annoId)
        {
            throw new NotSupportedException();
        }
    }
}
