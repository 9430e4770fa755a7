/*
 * Turns a search token's output into ordered, scored and ranked lists of book headers, and answers
 * later questions about those hits. DoSearch clears the previous state and splits the token's
 * headers into content hits and community (user form) hits. It sorts the content hits by spine
 * position, then Treefill clones each one through GetHeader, scores it and raises hit counters on
 * it and its ancestors. Clones are cached in TocResults, so counters build up on the same objects
 * until the next ClearSearch, and ranking by score then fills rankedResults and the score band
 * limits. The sorted results list drives PrevHitDoc and NextHitDoc, while the highlight and hit
 * lookups read the ComplexToken kept from the last search.
 */
using RALROZA.Model.Interfaces.MetaContent;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALROZA.Model.Interfaces.Community;
using RALROZA.Model.Interfaces;
using RALROZA.Search.Interfaces;
using RALROZA.Utility.Interfaces;
using RALROZA.Common;
using Common.Utility;
using RALROZA.Interfaces;

namespace RALROZA.Search.Implementation
{
    /// <summary>
    /// Holds the state of one search at a time; LoadBook must be called before DoSearch or any
    /// header lookup, since they all read from book.
    /// </summary>
    public class SearchResultsManager : ISearchResultsManager
    {
        private ILogManager logger;
        /// <summary>
        /// Number of equal-width score bands that GetScoreRevelancyFactor maps a score into.
        /// </summary>
        public const int SCORE_GROUP_COUNT = 100;
        /// <summary>
        /// Source of headers and community submissions, set through LoadBook.
        /// </summary>
        public IBookClass book { get; set; }
        public IComplexToken ComplexToken { get; set; }
        public IComplexToken CommunityComplexToken { get; set; }
        /// <summary>
        /// Cache of cloned headers keyed by header id, filled by GetHeader; every hit counter and
        /// score set during a search lives on these clones.
        /// </summary>
        public Dictionary<int, IExtendedHeader> TocResults { get; set; }
        /// <summary>
        /// Upper bounds of the score bands, built from the top ranked score; ClearSearch doesn't
        /// reset it, so it keeps the last computed limits when a search ranks nothing.
        /// </summary>
        private double[] scoreGroupLimits;
        /// <summary>
        /// Content hit ids in spine order after DoSearch; the binary search in FigureLocation
        /// depends on this order.
        /// </summary>
        List<int> results;
        List<int> userFormSubmissionResults;
        /// <summary>
        /// Ids of ranked headers whose SpineId is 0.
        /// </summary>
        HashSet<int> spinelessResults;

        public void LoadBook(IBookClass book)
        { 
            this.book = book;
        }

        /// <summary>
        /// DoSearch replaces this set with a new instance rather than filling the cleared one, so a
        /// reference taken before a search keeps the old, emptied set.
        /// </summary>
        public HashSet<int> Results { get; private set; }

        public HashSet<int> UserformSubmissionResults { get; private set; }

        /// <summary>
        /// Hit headers in spine order, as returned by DoSearch.
        /// </summary>
        public List<IExtendedHeader> headResults { get; private set; }

        /// <summary>
        /// Hit headers with a non-zero score, before ranking.
        /// </summary>
        public List<IExtendedHeader> spinedResults { get; private set; }

        /// <summary>
        /// Scored headers ordered by descending score, each with its Rank set.
        /// </summary>
        public List<IExtendedHeader> rankedResults { get; private set; }

        public List<IUserFormSubmissionViewModel> userFormResults { get; private set; }

        /// <summary>
        /// Creates every collection up front so ClearSearch and the lookups can run before the
        /// first search.
        /// </summary>
        public SearchResultsManager(ILogManager logger)
        {
            TocResults = new Dictionary<int, IExtendedHeader>();
            headResults = new List<IExtendedHeader>();
            spinedResults = new List<IExtendedHeader>();
            rankedResults = new List<IExtendedHeader>();
            userFormResults = new List<IUserFormSubmissionViewModel>();
            results = new List<int>();
            spinelessResults = new HashSet<int>();
            Results = new HashSet<int>();
            userFormSubmissionResults = new List<int>();
            UserformSubmissionResults = new HashSet<int>();
            this.logger = logger;
        }

        /// <summary>
        /// Empties every result collection and drops ComplexToken; CommunityComplexToken is left as
        /// is and is overwritten by DoSearch. Any exception is written to the console and
        /// swallowed.
        /// </summary>
        public void ClearSearch()
        {
            try
            {
                ComplexToken = null;
                headResults.Clear();
                rankedResults.Clear();
                spinedResults.Clear();
                TocResults.Clear();
                Results.Clear();
                userFormSubmissionResults.Clear();
                UserformSubmissionResults.Clear();
                results.Clear();
                spinelessResults.Clear();
                userFormResults.Clear();

            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
            }
        }

        public IEnumerable<IExtendedHeader> DoSearch(IComplexToken complexToken, IComplexToken communityComplexToken)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            logger.Info("Beginning post search result parsing.");
            ClearSearch();
            logger.InfoFormat("Old search cleared. Elapsed: {0}", sw.ElapsedMilliseconds);
            ComplexToken = complexToken;
            CommunityComplexToken = communityComplexToken;
            HashSet<int> hits = new HashSet<int>();
            HashSet<int> communityHits = new HashSet<int>();

            logger.InfoFormat("Creating ranges. Elapsed: {0}", sw.ElapsedMilliseconds);
            // Headers from the main token whose ranges are all Not connectors count as community
            // hits; All returns true on an empty list, so a header with no ranges also lands
            // there.
            if (complexToken != null)
            {
                foreach (var rangedGroup in complexToken.RangesByRangeGroupingThenHeaders.Values)
                {
                    foreach (var header in rangedGroup)
                    {
                        if (header.Value.All(x => x.ConnectorType == HitConnectorType.Not))
                        {
                            communityHits.Add(header.Key);
                        }
                        else
                        {
                            hits.Add(header.Key);
                        }
                    }
                }
            }

            // Every header in the community token counts as a community hit, whatever its
            // connectors.
            if (communityComplexToken != null)
            {
                foreach (var rangedGroup in communityComplexToken.RangesByRangeGroupingThenHeaders.Values)
                {
                    foreach (var header in rangedGroup)
                    {
                        communityHits.Add(header.Key);
                    }
                }
            }
            // With no hits of either kind both tokens are dropped and an empty list is returned,
            // leaving the other collections as ClearSearch left them.
            if (!communityHits.Any() && !hits.Any())
            {
                ComplexToken = null;
                CommunityComplexToken = null;
                return new List<IExtendedHeader>();
            }

            logger.InfoFormat("Ranges created. Elapsed: {0}", sw.ElapsedMilliseconds);

            // The local sets become the public ones; the lists copy them so content hits can be
            // sorted and indexed.
            Results = hits;
            results.AddRange(hits);
            UserformSubmissionResults  = communityHits;
            userFormSubmissionResults.AddRange(communityHits);
            var headerBuffer = new Dictionary<int, IExtendedHeader>();

            logger.InfoFormat("Preparing sort operation for {1} results. Elapsed: {0}", sw.ElapsedMilliseconds, results.Count);
            // Orders content hits by reading position (spine id). A header with SpineId 0 takes
            // its parent's spine id; a header that can't be loaded sorts before every loaded one.
            // Headers fetched here are cached in a local buffer, apart from the clones that
            // GetHeader keeps in TocResults.
            results.Sort((x, y) => {
                if (!headerBuffer.ContainsKey(x))
                {
                    headerBuffer.Add(x, book.MetaContent.GetHeader(x));
                }
                if (!headerBuffer.ContainsKey(y))
                {
                    headerBuffer.Add(y, book.MetaContent.GetHeader(y));
                }
                var header1 = headerBuffer[x];
                var header2 = headerBuffer[y];
                if (header1 == null || header2 == null)
                {
                    if (header1 != null) { return 1; }
                    if (header2 != null) { return -1; }
                    return 0;
                }
                // When exactly one of the two has SpineId 0 and one is the direct parent of the
                // other, the parent comes first: the first branch yields -1 when header1 is the
                // parent, the second yields 1 when header2 is. A chapter with SpineId 4 and its
                // child with SpineId 0 would otherwise tie at 4.
                if (((header1.SpineId == 0) ^ (header2.SpineId == 0)) && ((header1.Parent == header2.Id) ^ (header2.Parent == header1.Id)))
                {
                    if (header1.Parent != header2.Id)
                    {
                        return header1.SpineId.CompareTo(header1.SpineId + 1);
                    }
                    else
                    {
                        return (header2.SpineId + 1).CompareTo(header2.SpineId);
                    }
                }
                
                // Otherwise a SpineId of 0 is replaced by the parent's, loaded into the same
                // buffer, and the two spine ids decide the order; ties have no defined order since
                // List.Sort is unstable.
                var spineId1 = header1.SpineId;
                var spineId2 = header2.SpineId;
                if (header1.SpineId == 0)
                {
                    if (!headerBuffer.ContainsKey(header1.Parent))
                    {
                        headerBuffer.Add(header1.Parent, book.MetaContent.GetHeader(header1.Parent));
                    }
                    spineId1 = headerBuffer[header1.Parent].SpineId;
                }
                if (header2.SpineId == 0)
                {
                    if (!headerBuffer.ContainsKey(header2.Parent))
                    {
                        headerBuffer.Add(header2.Parent, book.MetaContent.GetHeader(header2.Parent));
                    }
                    spineId2 = headerBuffer[header2.Parent].SpineId;
                }
                return spineId1.CompareTo(spineId2);
            });
            // Community hits are resolved to submissions in the set's enumeration order, not
            // sorted.
            foreach (var result in communityHits)
            {
                userFormResults.Add(book.Community.GetUserFormSubmission(result));
            }
            logger.InfoFormat("Completed sort operation of {1} results. Elapsed: {0}", sw.ElapsedMilliseconds, results.Count);
            logger.Info("Beginning Treefill");
            // Content hits only come from ComplexToken, so this check also keeps Treefill, which
            // reads ComplexToken, from running when only the community token matched.
            if (results.Any())
            {
                Treefill(results);
            }
            logger.InfoFormat("Treefill complete. Elapsed: {0}", sw.ElapsedMilliseconds);


            logger.Info("Beginning spine sort.");
            var order = 0;
            // Ranks start at 1 for the highest score; OrderByDescending is stable, so equal scores
            // keep their spine order.
            foreach (var result in spinedResults.OrderByDescending(X => X.Score))
            {
                result.Rank = ++order;
                rankedResults.Add(result);
                if (result.SpineId == 0)
                {
                    // Adds the single id; the set ignores repeats.
                    spinelessResults.UnionWith(Enumerable.Repeat(result.Id,1));
                }

                // The first item carries the top score, so the band limits come from it: a top
                // score of 250 gives limits 2.5, 5, 7.5 and so on up to 250.
                if (order == 1)
                {
                    var max = result.Score / 100;
                    scoreGroupLimits = new double[SCORE_GROUP_COUNT];
                    for (int i = 0; i < scoreGroupLimits.Length; i++)
                    {
                        scoreGroupLimits[i] = max * (Convert.ToDouble(i) + 1);
                    }
                }
            }
            logger.InfoFormat("Finished spine sort and post-search. Elapsed: {0}", sw.ElapsedMilliseconds);
            // Returns the unranked, spine-ordered list; ranked order is available through
            // rankedResults.
            return headResults;
        }

        /// <summary>
        /// Maps a score to the upper edge of its band as a fraction: with a top score of 250, a
        /// score of 6 first fits under 7.5 at index 2 and gives 0.03. Scores above the last limit
        /// give 1, and a score of 0 or a missing limit table gives 0.
        /// </summary>
        public double GetScoreRevelancyFactor(double score)
        {
            if (scoreGroupLimits == null || score == 0)
            {
                return 0;
            }
            for (var i = 0; i < scoreGroupLimits.Length; i++)
            {
                if (score <= scoreGroupLimits[i])
                {
                    return (i + 1) / 100.0;
                }
            }

            return 1;
        }

        /// <summary>
        /// Hit term count from the last content token's score data, or 0 when there is no token or
        /// no data for the header.
        /// </summary>
        public int GetHeaderHitTermCount(int headId)
        {
            if (this.ComplexToken == null || !this.ComplexToken.ScoreDataByHeader.ContainsKey(headId))
            {
                return 0;
            }
            return this.ComplexToken.ScoreDataByHeader[headId].HitTermCount;
        }

        /// <summary>
        /// Same lookup as GetHeaderHitTermCount, returning an empty array when nothing is known.
        /// </summary>
        public IEnumerable<ScorableNote> GetHeaderHitNotes(int headId)
        {
            if (this.ComplexToken == null || !this.ComplexToken.ScoreDataByHeader.ContainsKey(headId))
            {
                return new ScorableNote[0];
            }
            return this.ComplexToken.ScoreDataByHeader[headId].Notes;
        }

        /// <summary>
        /// Returns the hit term positions recorded for the header, or an empty array under the same
        /// conditions.
        /// </summary>
        public IEnumerable<int> GetHeaderHitPositions(int headId)
        {
            if (this.ComplexToken == null || !this.ComplexToken.ScoreDataByHeader.ContainsKey(headId))
            {
                return new int[0];
            }
            return this.ComplexToken.ScoreDataByHeader[headId].HitIndexes;
        }

        /// <summary>
        /// Builds one range per positioned term whose Id is in positions, starting at the term's
        /// ordinal in positionedTerms rather than at its Id and spanning its Value length. For
        /// terms with ids 5, 9 and 12 and positions {9}, the result is one range starting at 1.
        /// </summary>
        public IEnumerable<IRange> GetHighlightRangeForPositionedTerms(int headId, IEnumerable<int> positions, IEnumerable<IIntValuePair> positionedTerms)
        {
            var ranges = new List<IRange>();
            var i = 0;
            foreach (var pair in positionedTerms)
            {
                if (positions.Contains(pair.Id)) ranges.Add(new HitRange(i, pair.Value.Length));
                i++;
            }
            return ranges;
        }

        /// <summary>
        /// Scales the header's raw score by how many term results were merged into it, relative to
        /// all related terms of the search: a score of 4 with MergeCount 3 over 6 terms gives 2.
        /// </summary>
        private double CalculateFinalScore(IScoreData headScore, int searchTermCount)
        {
            return headScore.Score * headScore.MergeCount / searchTermCount;
        }

        /// <summary>
        /// Returns the search's own copy of a header: null for keys of 0 or below, which ends
        /// parent walks at the root, the cached clone if one exists, or else a new clone.
        /// </summary>
        public IExtendedHeader GetHeader(int key)
        {
            //lookup cloned header
            IExtendedHeader header = null;

            if (key <= 0)
            {
                return header;
            }

            if (isCloned(key, out header))
            {
                return header;
            }

            return ReturnInternalClone(key);
        }

        /// <summary>
        /// Any header already added to TocResults is returned as it is from then on. It holds
        /// only clones; the sort in DoSearch keeps its own buffer.
        /// </summary>
        private IExtendedHeader ReturnInternalClone(int key)
        {
            var source = book.MetaContent.GetHeader(key);
            // A missing header isn't cached, so it is looked up again on each call.
            if (source == null)
            {
                return null;
            }
            IExtendedHeader clone = (IExtendedHeader)source.Clone();
            // Counters and scores written during Treefill go to the object stored here, so later
            // GetHeader calls for the same id see them.
            TocResults.Add(key, clone);
            return clone;
        }

        private bool isCloned(int key, out IExtendedHeader header)
        {
            return TocResults.TryGetValue(key, out header);
        }
        
        private void Treefill(IEnumerable<int> results)
        {
            // Total number of related terms across all range groupings, used as the divisor of
            // every final score.
            var allTermCount = 0;
            foreach (var temp in this.ComplexToken.RelatedTermsForRangeGrouping)
            {
                allTermCount += temp.Value.Count;
            }

            // Walks hits in spine order, so headResults keeps that order; headers that can't be
            // loaded are skipped.
            foreach (var result in results)
            {
                var header = GetHeader(result);
                if (header == null)
                {
                    continue;
                }
                headResults.Add(header);
                //Add score amnt to header
                if (this.ComplexToken.ScoreDataByHeader.ContainsKey(header.Id))
                {
                    header.Score = CalculateFinalScore(this.ComplexToken.ScoreDataByHeader[header.Id], allTermCount);
                }

                // A header without score data keeps the Score its clone carried; only a non-zero
                // score makes it a ranking candidate.
                if (header.Score != 0)
                {
                    spinedResults.Add(header);
                }
                // Counters go on the nearest header with a title, then up its ancestor chain, so
                // the hit itself may not be the header counted.
                header = UpdateTitledHeader(header);
                AddtoHitCountOfParents(header);

            }

        }

        /// <summary>
        /// Climbs at most two parent levels to find a header with a non-blank Value, then marks
        /// that header as hit and bumps its own and its children hit counts, so an untitled block
        /// under a titled section counts on the section.
        /// </summary>
        private IExtendedHeader UpdateTitledHeader(IExtendedHeader header)
        {
            if (string.IsNullOrWhiteSpace(header.Value) && header.Parent > 0)
            {
                header = GetHeader(header.Parent);
            }
            if (string.IsNullOrWhiteSpace(header.Value) && header.Parent > 0)
            {
                header = GetHeader(header.Parent);
            }
            header.HitCount++;
            header.IsHit = true;
            header.ChildrenHitCount++;
            return header;
        }

        /// <summary>
        /// Adds one to the hit count of every ancestor until GetHeader returns null, which happens
        /// at a Parent of 0 or below or at a header that can't be loaded.
        /// </summary>
        private void AddtoHitCountOfParents(IExtendedHeader header)
        {
            var parentheader = GetHeader(header.Parent);
            while (parentheader != null)
            {
                parentheader.HitCount += 1;
                parentheader = GetHeader(parentheader.Parent);
            }
        }

        /// <summary>
        /// Returns the hit before the current header in spine order, with 0 meaning none;
        /// wrapAround turns the start of the list into its last hit. Index 0 and -1 (insertion
        /// before the first hit) both mean nothing precedes it.
        /// </summary>
        public int PrevHitDoc(int currentHeadId, bool wrapAround)
        {
            if (results.Count == 0) return 0;

            var index = FigureLocation(0, results.Count - 1, currentHeadId);
            if (index == 0)
            {
                if (!wrapAround) return 0;
                return results.Last();
            }

            if (index == -1)
            {
                if (!wrapAround) return 0;
                return results.Last();
            }
            // A miss is decoded to its insertion point and the hit just before it is returned:
            // with spines 3, 7, 9 and the current header at 8, the point is 2 and the hit with
            // spine 7 comes back.
            if (index < 0) index = ~index;
            return results[index - 1];
        }

        /// <summary>
        /// Returns the hit after the current header in spine order, with 0 meaning none; wrapAround
        /// returns the first hit when the current one is last or lies past every hit.
        /// </summary>
        public int NextHitDoc(int currentHeadId, bool wrapAround)
        {
            if (results.Count == 0) return 0;
            var index = FigureLocation(0, results.Count - 1, currentHeadId);
            if (index == results.Count - 1)
            {
                if (!wrapAround)
                {
                    return 0;
                }
                return results.First();
            }
            // With spines 3, 7, 9 and the current header at 8, insertion point 2 is returned
            // directly, since that hit already lies after it; at 10 the point is 3, past the end.
            if (index < 0)
            {
                index = ~index;
                if (results.Count == index)
                {
                    if (!wrapAround) return 0;
                    return results.First();
                }
                return results[index];
            }
            return results[index + 1];
        }

        /// <summary>
        /// Binary search of results by effective spine id (the parent's when SpineId is 0),
        /// matching on spine alone, so any hit sharing the spine may be returned. A miss returns
        /// the bitwise complement of the insertion point. Callers check for an empty list first,
        /// since the final lookup indexes results.
        /// </summary>
        private int FigureLocation(int lowBound, int highBound, int value)
        {
            var tempheader = book.MetaContent.GetHeader(value);
            var spineValue = tempheader.SpineId == 0 ?
                book.MetaContent.GetHeader(tempheader.Parent).SpineId :
                tempheader.SpineId;

            int guess = 0;

            while (lowBound <= highBound)
            {
                guess = (lowBound + highBound) / 2;
                var guessedheader = book.MetaContent.GetHeader(results[guess]);
                var headSpineId = guessedheader.SpineId == 0 ?
                    book.MetaContent.GetHeader(guessedheader.Parent).SpineId :
                    guessedheader.SpineId;
                if (headSpineId < spineValue)
                {
                    lowBound = guess + 1;
                }
                else if (headSpineId > spineValue)
                {
                    highBound = guess - 1;
                }
                else
                {
                    return guess;
                }
            }

            // After a miss, guess sits next to the insertion point and moves one step right when
            // its spine is still smaller. For spines 3, 7, 9 and a target of 10 the search ends at
            // 2, moves to 3 and returns ~3, which is -4.
            var lastHeader = book.MetaContent.GetHeader(results[guess]);
            var check = lastHeader.SpineId == 0 ? book.MetaContent.GetHeader(lastHeader.Parent).SpineId : lastHeader.SpineId;
            if (check < spineValue) guess += 1;
            return ~guess;
        }

        /// <summary>
        /// True when any range grouping records, for this header, a HitRange whose ItemId is the
        /// given annotation id; groupings that are empty or whose first range list is null are
        /// skipped.
        /// </summary>
        public bool IsNoteHit(int headerId, int annoId)
        {
            if (this.ComplexToken == null)
            {
                return false;
            }
            foreach (var temp in this.ComplexToken.RangesByRangeGroupingThenHeaders.Values)
            {
                if (temp.Values.Count == 0) continue;
                if (temp.Values.First() == null) continue;
                if (temp.ContainsKey(headerId))
                {
                    var exists = temp[headerId].Any(X => X.ItemId == annoId && X is HitRange);
                    if (exists)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects every stored range for the header, plus one HitRange per term occurrence whose
        /// term is related to a grouping containing the header. Any exception is written to the
        /// console and an empty list is returned.
        /// </summary>
        public IEnumerable<IRange> GetHighlightRangesForHeader(IHeader header,
            IEnumerable<ITermToDoc> contentSegmentContent)
        {
            try
            {
                var outlist = new List<IRange>();
                //List of ranges in this header
                var headerranges = new List<IHitConnectorRange>();

                // results fills only in a DoSearch that also kept ComplexToken, so an empty list
                // means there is no content search to highlight.
                if (results.Count == 0)
                {
                    return outlist;
                }
                foreach (var listKey in this.ComplexToken.RangesByRangeGroupingThenHeaders.Keys)
                {
                    if (this.ComplexToken.RangesByRangeGroupingThenHeaders[listKey].ContainsKey(header.Id))
                    {
                        //There's ranges in this header, now process them
                        headerranges = this.ComplexToken.RangesByRangeGroupingThenHeaders[listKey][header.Id];
                        if(headerranges != null)
                        {
                            outlist.AddRange(headerranges);
                        }

                        foreach (var termToDoc in contentSegmentContent)
                        {
                            if (
                                this.ComplexToken.RelatedTermsForRangeGrouping[listKey].ContainsKey(
                                    termToDoc.TermId))
                            {
                                if (headerranges != null)
                                {
                                    foreach (var range in headerranges)
                                    {
                                        // A range start or end at the absolute sentinels counts as
                                        // open, so the occurrence only has to fall inside the
                                        // bounded sides; the break adds each occurrence once per
                                        // grouping even when several ranges cover it.
                                        if ((range.Start.TermIndex == Position.AbsoluteStart.TermIndex ||
                                             range.Start.TermIndex <= termToDoc.Position))
                                        {
                                            if (range.End.TermIndex ==
                                                Position.AbsoluteEnd.TermIndex ||
                                                range.End.TermIndex >= termToDoc.Position)
                                            {
                                                outlist.Add(new HitRange(termToDoc.Position,
                                                    this.ComplexToken.RelatedTermsForRangeGrouping[listKey][
                                                        termToDoc.TermId].Length));
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With no range list for the header, every related-term
                                    // occurrence is highlighted.
                                    outlist.Add(new HitRange(termToDoc.Position,
                                        this.ComplexToken.RelatedTermsForRangeGrouping[listKey][
                                            termToDoc.TermId].Length));
                                }
                            }
                        }
                    }
                }
                return outlist;
          
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return new List<IRange>();
            }
        }

        /// <summary>
        /// Returns the internal set of ranked ids with SpineId 0 from the last search, not a copy.
        /// </summary>
        public HashSet<int> GetSpinelessHitsForHeader(int ownerId)
        {
            return spinelessResults;
        }
    }
}
