using Common.Utility;
using RALROZA;
using RALROZA.Common;
using RALROZA.Model;
using RALROZA.Model.Interfaces;
using RALROZA.Model.Interfaces.Community;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace RALROZA.Search.Implementation
{
    internal static partial class SimpleCompiler
    {
        /// <summary>
        /// Seeds a section-one token with annotation ranges. ResolveHighlightRelationships is asked
        /// for the token's term ids within tocFilter, and each annotation it returns becomes one
        /// range under its DocId header. The range spans annotation.Start to annotation.End, uses
        /// the annotation id as its id and starts with a hit count of 0. InsertNewRange appends
        /// without a duplicate check, so running this twice on the same token lists each annotation
        /// twice.
        /// </summary>
        public static void ResolveHighlight(IInternalSearchManager parseEngine, IComplexToken currentToken, HashSet<int> tocFilter)
        {
            foreach (var annotation in parseEngine.Book.MetaUserContent.ResolveHighlightRelationships(currentToken.Terms, tocFilter))
            {
                InsertNewRange(parseEngine, currentToken, annotation.AnnoId, annotation.DocId, annotation.Start, annotation.End);
            }
        }

        /// <summary>
        /// Counts section-two term hits inside the ranges that section one found. Only headers that
        /// both have section-one ranges under RangeId and are in tocFilter are searched. Term
        /// occurrences and note occurrences are fetched for those headers, and when notes exist
        /// FinalizeAllTermOccurencesForNotes combines the two lists before the walk. The first loop
        /// credits text hits to non-HitRange ranges. The second loop credits note content to
        /// IHitRange ranges whose span contains the note's anchor term.
        /// </summary>
        public static void ResolveHighlightTerm(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, HashSet<int> tocFilter, bool generateRanges)
        {
            // Indexing RangeId directly means sectionOneResolution must already hold a group for
            // RangeId; a missing group makes the indexer throw.
            var headers = new HashSet<int>(sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys);
            headers.IntersectWith(tocFilter);
            var termDocOccurences = parseEngine.Book.MetaContent.GetAllDocOccurencesWithin(tokenToBeResolved.Terms, headers);
            var metaNoteDocOccurences = parseEngine.Book.MetaUserContent.GetAllNoteDocOccurences(sectionOneResolution.Terms, tokenToBeResolved.Terms, headers);
            IEnumerable<ITermToDoc> allDocOccurences;
            if (metaNoteDocOccurences.Count() > 0)
                allDocOccurences = parseEngine.Book.MetaContent.FinalizeAllTermOccurencesForNotes(metaNoteDocOccurences, termDocOccurences);
            else
                allDocOccurences = termDocOccurences;

            // docID caches the header whose ranges are currently in sectionRanges, so the ranges
            // are re-read only when an occurrence's HeadId differs from the previous one. This
            // relies on occurrences arriving grouped by header.
            var docID = 0;
            var sectionRanges = new List<IHitConnectorRange>();
            var sectionsHighlightRanges = new Dictionary<int, List<IHitConnectorRange>>();
            var overlappedRanges = new HashSet<int>();
            foreach (var t in allDocOccurences)
            {
                if (t.HeadId != docID)
                {
                    docID = t.HeadId;
                    // Occurrences were requested only within headers that hold section-one ranges,
                    // so this lookup expects every returned HeadId to be one of them. ToList
                    // snapshots the list, but the range objects inside it are still the ones
                    // section one holds, so hit counts changed below are seen through both tokens.
                    sectionRanges = sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][docID].ToList();
                    if (!sectionsHighlightRanges.ContainsKey(docID))
                        sectionsHighlightRanges.Add(docID, sectionRanges.Where(X => X is HitRange).ToList());
                    else
                        sectionsHighlightRanges[docID].AddRange(sectionRanges.Where(X => X is HitRange).ToList());
                    // From here on only the non-HitRange ranges are tested against term positions;
                    // HitRanges are set aside, and the note pass below reads IHitRange ranges
                    // again on its own.
                    sectionRanges = sectionRanges.Where(X => !(X is HitRange)).ToList();
                }

                // Ranges are tested from last to first. A position is inside a range when it is at
                // or after Start.TermIndex and either at or before End.TermIndex or End is
                // Position.AbsoluteEnd, which leaves the range open to the end of the header.
                // Example: a range from 10 to AbsoluteEnd takes a term at 500 but not one at 9.
                for (var i = sectionRanges.Count - 1; i >= 0; --i)
                {
                    if (t.Position >= sectionRanges[i].Start.TermIndex
                        && (t.Position <= sectionRanges[i].End.TermIndex || sectionRanges[i].End.TermIndex == Position.AbsoluteEnd.TermIndex))
                    {
                        // Occurrences with TermId 0 add no hit and no position, but they still
                        // mark the range as overlapped and still trigger the walk into earlier
                        // headers below.
                        if (t.TermId != 0)
                        {
                            // The range is listed on tokenToBeResolved once, and its HitCount
                            // grows by one for each occurrence inside it. Example: occurrences at
                            // 12 and 14 in a range from 10 to 20 raise its HitCount by 2.
                            InsertNewRangeOrUpdateHitCount(parseEngine, tokenToBeResolved, docID, sectionRanges[i]);
                            tokenToBeResolved.AddPositionInHeader(docID, t.Position);
                        }

                        overlappedRanges.Add(sectionRanges[i].ItemId);
                        // previousResolution acts only on a range that starts at the very start of
                        // this header. For such a range it collects the same item's pieces from
                        // the headers before this one, so an item split across headers is listed
                        // in full.
                        previousResolution(parseEngine, sectionOneResolution, tokenToBeResolved, docID, sectionRanges[i]);
                    }
                }
            }

            // Second pass, over note occurrences. noteDocId plays the same caching role as docID
            // above, and a note whose DocumentId has no section-one ranges is skipped entirely.
            var noteDocId = 0;
            var noteSectionRanges = new List<IHitConnectorRange>();
            foreach (var n in metaNoteDocOccurences)
            {
                if (sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(n.DocumentId))
                {
                    if (n.DocumentId != noteDocId)
                    {
                        noteDocId = n.DocumentId;
                        // Only ranges implementing IHitRange are tested against note anchors.
                        noteSectionRanges = sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][noteDocId].Where(X => X is IHitRange).ToList();
                    }

                    for (var i = 0; i < noteSectionRanges.Count; ++i)
                    {
                        // Unlike the term loop, there is no AbsoluteEnd case here: the anchor must
                        // lie between Start.TermIndex and End.TermIndex inclusive.
                        if (n.AnchorTerm >= noteSectionRanges[i].Start.TermIndex
                            && n.AnchorTerm <= noteSectionRanges[i].End.TermIndex)
                        {
                            // InsertNewRange appends without a duplicate check, so a range holding
                            // the anchors of two notes is listed twice for this header.
                            InsertNewRange(parseEngine, tokenToBeResolved, noteDocId, noteSectionRanges[i]);
                            // Counts the content positions whose term id is among the token's
                            // related terms. Example: note content [5, 9, 5, 12] with 5 related
                            // gives positionsRelated [0, 2], so HitCount grows by 2. The lookup on
                            // RelatedTermsForRangeGrouping requires the token to have an entry for
                            // RangeId.
                            var positionsRelated = new List<int>();
                            for (int j = 0; j < n.Content.Length; ++j)
                            {
                                if (tokenToBeResolved.RelatedTermsForRangeGrouping[parseEngine.RangeId].ContainsKey(n.Content[j]))
                                    positionsRelated.Add(j);
                            }
                            noteSectionRanges[i].HitCount += positionsRelated.Count;
                            // ItemLength accumulates across notes here, so two notes of lengths 4
                            // and 6 in one range leave it 10 higher. ResolveNoteTerm and
                            // ResolveSubmissionTerm overwrite it instead.
                            noteSectionRanges[i].ItemLength += n.Content.Length;
                            tokenToBeResolved.AddNoteInHeader(noteDocId, n.AnnotationId, n.AnchorTerm, n.Content, positionsRelated);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the parts of a phrase result that fall inside section-one ranges. For headers
        /// present in both tokens, every pair of a section-one range hr1 and a phrase range hr2 in
        /// the same group, with hr2 inside hr1, adds both ranges to a new map. That map replaces
        /// the phrase token's ranges, and hr1 is added once per contained hr2, so it can appear
        /// several times. Score data is then rebuilt for the surviving headers only.
        /// </summary>
        internal static void ResolveHighlightPhrase(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, HashSet<int> tocFilter)
        {
            // The first set collects sectionOneResolution's headers across all range groups and
            // the second collects tokenToBeResolved's. After the intersection,
            // headersWithinSectionOne holds the headers present in both.
            HashSet<int> headersWithinSectionTwo = new HashSet<int>();
            foreach (Dictionary<int, List<IHitConnectorRange>> g in sectionOneResolution.RangesByRangeGroupingThenHeaders.Values)
            {
                headersWithinSectionTwo.UnionWith(g.Keys);
            }
            HashSet<int> headersWithinSectionOne = new HashSet<int>();
            foreach (Dictionary<int, List<IHitConnectorRange>> g in tokenToBeResolved.RangesByRangeGroupingThenHeaders.Values)
            {
                headersWithinSectionOne.UnionWith(g.Keys);
            }
            headersWithinSectionOne.IntersectWith(headersWithinSectionTwo);

            Dictionary<int, Dictionary<int, List<IHitConnectorRange>>> newGroupToHeaderToRange = new Dictionary<int, Dictionary<int, List<IHitConnectorRange>>>();
            foreach (int rangeGroup in sectionOneResolution.RangesByRangeGroupingThenHeaders.Keys)
            {
                foreach (int header in sectionOneResolution.RangesByRangeGroupingThenHeaders[rangeGroup].Keys)
                {
                    if (headersWithinSectionOne.Contains(header))
                    {
                        foreach (IHitConnectorRange hr1 in sectionOneResolution.RangesByRangeGroupingThenHeaders[rangeGroup][header])
                        {
                            // Only groups that the phrase token also has are paired. Within such a
                            // group the header is indexed directly, so the phrase token must hold
                            // that header in the same group.
                            if (tokenToBeResolved.RangesByRangeGroupingThenHeaders.ContainsKey(rangeGroup))
                            {
                                foreach (IHitConnectorRange hr2 in tokenToBeResolved.RangesByRangeGroupingThenHeaders[rangeGroup][header])
                                {
                                    // Containment uses term indexes only. Example: hr2 from 12 to
                                    // 14 sits inside hr1 from 10 to 20 and is kept with it; hr2
                                    // from 8 to 14 does not and is dropped.
                                    if (hr2.Start.TermIndex >= hr1.Start.TermIndex && hr2.End.TermIndex <= hr1.End.TermIndex)
                                    {
                                        if (!newGroupToHeaderToRange.ContainsKey(rangeGroup))
                                        {
                                            newGroupToHeaderToRange.Add(rangeGroup, new Dictionary<int, List<IHitConnectorRange>>());
                                        }
                                        if (!newGroupToHeaderToRange[rangeGroup].ContainsKey(header))
                                            newGroupToHeaderToRange[rangeGroup].Add(header, new List<IHitConnectorRange>());

                                        if (newGroupToHeaderToRange[rangeGroup][header] == null)
                                        {
                                            newGroupToHeaderToRange[rangeGroup][header] = new List<IHitConnectorRange>();
                                        }
                                        newGroupToHeaderToRange[rangeGroup][header].Add(hr1);
                                        newGroupToHeaderToRange[rangeGroup][header].Add(hr2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Assigning the new map discards every phrase range that no section-one range
            // contains, and every header left without a pair.
            tokenToBeResolved.RangesByRangeGroupingThenHeaders = newGroupToHeaderToRange;

            // For each surviving header the score comes from CombineScore when both tokens scored
            // it, otherwise from whichever token did; a header scored by neither gets no entry.
            // CombineScore is called on a fresh ComplexToken used only for that call.
            Dictionary<int, IScoreData> sdh = new Dictionary<int, IScoreData>();
            HashSet<int> headers = new HashSet<int>();
            foreach (int rangeType in tokenToBeResolved.RangesByRangeGroupingThenHeaders.Keys)
            {
                headers.UnionWith(tokenToBeResolved.RangesByRangeGroupingThenHeaders[rangeType].Keys);
            }
            ComplexToken c = new ComplexToken();
            foreach (int header in headers)
            {
                bool r2contains = tokenToBeResolved.ScoreDataByHeader.ContainsKey(header);
                bool r1contains = sectionOneResolution.ScoreDataByHeader.ContainsKey(header);

                if (r2contains && r1contains)
                {
                    sdh.Add(header, c.CombineScore(tokenToBeResolved.ScoreDataByHeader[header], sectionOneResolution.ScoreDataByHeader[header]));
                }
                else if (r2contains)
                {
                    sdh.Add(header, tokenToBeResolved.ScoreDataByHeader[header]);
                }
                else if (r1contains)
                {
                    sdh.Add(header, sectionOneResolution.ScoreDataByHeader[header]);
                }
            }
            tokenToBeResolved.ScoreDataByHeader = sdh;
        }

        /// <summary>
        /// Extends a range that begins at the very start of a header backwards through the spine.
        /// The previous header is found by subtracting one from currentDocId's spine index and
        /// looking it up in SpineToHeader. Every section-one range there with the same ItemId is
        /// added to tokenToBeResolved, and the method then recurses from that header. Example: an
        /// item spanning spines 3 to 5, found at spine 5, pulls in its spine-4 piece and then its
        /// spine-3 piece; the spine-3 piece starts mid-header, so the walk ends there.
        /// </summary>
        public static void previousResolution(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, int currentDocId, IHitConnectorRange inserted)
        {
            // Both the term index and the character index must equal AbsoluteStart's. Any other
            // start means the item begins in this header, so there is nothing earlier to collect.
            if (inserted.Start.TermCharacterIndex != Position.AbsoluteStart.TermCharacterIndex || inserted.Start.TermIndex != Position.AbsoluteStart.TermIndex)
                return;
            // These lookups expect the current header to be in HeaderToSpine, the previous spine
            // index to be in SpineToHeader, and the previous header to have section-one ranges
            // under RangeId.
            int previousHeader = parseEngine.Book.MetaContent.SpineToHeader[parseEngine.Book.MetaContent.HeaderToSpine[currentDocId] - 1];
            foreach (IHitConnectorRange hr in sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][previousHeader])
            {
                if (hr.ItemId == inserted.ItemId && tokenToBeResolved.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
                {
                    // Nothing happens unless tokenToBeResolved already has a group for RangeId.
                    // The Contains check keeps a piece from being added again when several
                    // occurrences land in the same item, and it also ends the recursion for pieces
                    // already collected.
                    if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(previousHeader)
                        || !tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][previousHeader].Contains(hr))
                    {
                        InsertNewRange(parseEngine, tokenToBeResolved, previousHeader, hr);
                        previousResolution(parseEngine, sectionOneResolution, tokenToBeResolved, previousHeader, hr);
                    }
                }
            }
        }

        /// <summary>
        /// Seeds a community token with one Submission-type range per submission returned by
        /// ResolveDocSubmissionRelationships. The range is a HitRange built from AnchorTerm and 0
        /// for both ends. The submission id serves as the header key and as ItemId, so later steps
        /// look submissions up by id rather than by document.
        /// </summary>
        public static void ResolveSubmission(IInternalSearchManager parseEngine, ComplexToken currentToken, HashSet<int> filter)
        {
            foreach (var submission in parseEngine.Book.Community.ResolveDocSubmissionRelationships())
            {
                InsertNewRange(parseEngine, currentToken, submission.SubmissionId, new HitRange(submission.AnchorTerm, 0, submission.AnchorTerm, 0, HitConnectorType.Submission) { ItemId = submission.SubmissionId });
            }
        }

        /// <summary>
        /// Counts section-two term hits in submission content for each submission that section one
        /// matched and tocFilter allows. Occurrences come from GetAllSubmissionDocOccurrences with
        /// both sections' term ids. For each occurrence, every section-one range of that submission
        /// that covers term index 0 is listed on tokenToBeResolved once. Each such range is
        /// credited with the number of content positions whose term id is among the token's related
        /// terms.
        /// </summary>
        public static void ResolveSubmissionTerm(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, HashSet<int> tocFilter, bool generateRanges)
        {
            HashSet<int> submissionIds = new HashSet<int>();
            // When section one has no range groups at all, submissionIds stays empty and the
            // lookup asks about no submissions. When there are groups but none for RangeId, the
            // indexer throws.
            if (sectionOneResolution.RangesByRangeGroupingThenHeaders.Any())
                submissionIds = new HashSet<int>(sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys);
            submissionIds.IntersectWith(tocFilter);

            var metaSubmissionDocOccurences = parseEngine.Book.Community.GetAllSubmissionDocOccurrences(sectionOneResolution.Terms, tokenToBeResolved.Terms, submissionIds);

            var submissionId = 0;
            var sectionRanges = new List<IHitConnectorRange>();
            foreach (var submission in metaSubmissionDocOccurences)
            {
                // The section-one ranges are re-read only when the submission id changes, which
                // relies on occurrences arriving grouped by submission.
                if (submission.SubmissionId != submissionId)
                {
                    submissionId = submission.SubmissionId;
                    sectionRanges = sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][submissionId].ToList();
                }

                for (var i = sectionRanges.Count - 1; i >= 0; --i)
                {
                    // The test asks whether the range spans term index 0. Example: a range from 0
                    // to 0 passes, while one from 3 to 3 does not.
                    if (0 >= sectionRanges[i].Start.TermIndex
                        && 0 <= sectionRanges[i].End.TermIndex)
                    {
                        if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
                            tokenToBeResolved.RangesByRangeGroupingThenHeaders.Add(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
                        if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(submissionId))
                            tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Add(submissionId, new List<IHitConnectorRange>());
                        if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][submissionId].Contains(sectionRanges[i]))
                            tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][submissionId].Add(sectionRanges[i]);
                        // Example: content [4, 7, 4] with only 4 related gives positions [0, 2],
                        // so ItemLength becomes 3 and HitCount rises by 2.
                        var positionsRelated = new List<int>();
                        for (int j = 0; j < submission.Content.Length; ++j)
                        {
                            if (tokenToBeResolved.RelatedTermsForRangeGrouping[parseEngine.RangeId].ContainsKey(submission.Content[j]))
                                positionsRelated.Add(j);
                        }
                        //We set the whole item length here since we are referring to the full comment
                        sectionRanges[i].ItemLength = submission.Content.Length;
                        sectionRanges[i].HitCount += positionsRelated.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a phrase inside community submissions and merges the result into
        /// tokenToBeResolved. The search covers only submissions that section one found and
        /// tocFilter allows. formattedPosition, 0 here, is passed as the allowed gap, so the phrase
        /// words must be adjacent. Because action starts as the default pair,
        /// SubmissionPhraseResolution hands back its own new token as action.Key.
        /// </summary>
        internal static void ResolveSubmissionPhrase(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, List<ComplexToken> tokens, HashSet<int> tocFilter)
        {
            var action = new KeyValuePair<IComplexToken, TOKENTYPE>();
            int formattedPosition = 0;
            var filter = new HashSet<int>(sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys);
            filter.IntersectWith(tocFilter);

            SubmissionPhraseResolution(parseEngine, sectionOneResolution, ref action, tokens, formattedPosition, filter);
            tokenToBeResolved.MergeWith(action.Key, parseEngine.Book);
        }

        /// <summary>
        /// Matches a phrase against the term ids of each submission's content. The first loop turns
        /// tokens, from index 1 on, into TermSets, one set of acceptable term ids per phrase slot,
        /// and records every id with its string in AllTerms. The second loop builds one occurrence
        /// per content position, the third advances partial matches through them, and the last
        /// credits section-one ranges of every submission with a finished match. The parameter
        /// range is the largest word gap allowed between consecutive slots.
        /// </summary>
        private static void SubmissionPhraseResolution(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, List<ComplexToken> tokens, int range, HashSet<int> filter)
        {
            var TermSets = new List<HashSet<int>>();
            var AllTerms = new Dictionary<int, string>();
            var currentToken = new ComplexToken();
            var nextIndex = 1;
            currentToken.RelatedTermsForRangeGrouping.Add(parseEngine.RangeId, AllTerms);

            // A term token opens a new slot, and a non-term token adds its ids to the slot opened
            // last. A non-term token that comes before any term token therefore makes
            // TermSets.Last() throw.
            while (nextIndex < tokens.Count())
            {
                var current = tokens[nextIndex++];
                if ((current.ParseState & ParseResult.TERM) == ParseResult.TERM)
                {
                    // A FalseTerm token ends collection, so the slots built so far become the
                    // whole phrase.
                    if (current.ParseState.HasFlag(ParseResult.FalseTerm))
                    {
                        break;
                    }
                    else if (current.ParseState.HasFlag(ParseResult.ResolveWildCardFromLeft))
                    {
                        // A left wildcard contributes only its first related term id, while an
                        // ordinary term contributes all of its related ids.
                        current.Terms.Add(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].First().Key);
                    }
                    else
                    {
                        current.Terms.UnionWith(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].Keys);
                    }
                    TermSets.Add(new HashSet<int>(current.Terms));
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }
                else
                {
                    // A non-term token whose parse state is exactly this value ends collection.
                    if (current.ParseState == (ParseResult)0x400000000000)
                    {
                        break;
                    }
                    TermSets.Last().UnionWith(current.Terms);
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }

                // A following token that carries this flag is stepped over, so it neither opens a
                // slot nor adds ids.
                if (nextIndex < tokens.Count() && (tokens[nextIndex].ParseState & (ParseResult)0x100000000000) == (ParseResult)0x100000000000)
                {
                    ++nextIndex;
                }
            }

            var docs = parseEngine.Book.Community.GetAllSubmissionDocOccurrences(null, currentToken.Terms, filter);

            var AllTermsForPhrase = new List<ITermToDoc>();
            foreach (var doc in docs)
            {
                for (int i = 0; i < doc.Content.Length; ++i)
                {
                    // Each content position becomes a TermToSubmission whose HeadId is the
                    // submission id and whose Position is the index within the content, so the
                    // matcher treats every submission as its own header. Example: content [8, 3]
                    // of submission 41 yields (41, 8, 0) and (41, 3, 1).
                    AllTermsForPhrase.Add(new TermToSubmission(doc.SubmissionId, doc.Content[i], i));
                }
            }

            // CurrentMatches holds open PartialMatchRev objects; FinishedMatches holds completed
            // ones in the order they completed.
            var CurrentMatches = new ArrayList();
            var FinishedMatches = new ArrayList();
            foreach (var occurrence in AllTermsForPhrase)
            {
                // Open matches are walked from last to first so that RemoveAt does not shift the
                // ones not yet visited.
                for (var i = CurrentMatches.Count - 1; i >= 0; --i)
                {
                    var match = (PartialMatchRev)CurrentMatches[i];
                    // distance is the number of words between the match's last word and this
                    // occurrence: adjacent words give 0 and one word between gives 1. With range
                    // 0, a non-fitting word directly after the match keeps the match open, but the
                    // next occurrence after that removes it.
                    var distance = occurrence.Position - match.endPosition.TermIndex - 1;
                    if (distance > range || occurrence.HeadId != match.endHeadID)
                    {
                        CurrentMatches.RemoveAt(i);
                        continue;
                    }

                    // containedObjects.Count is the index of the next slot to fill, because slots
                    // are added in order as 0, 1, 2. A match leaves the list once it fills the
                    // last slot, so this index never runs past TermSets.
                    if (TermSets[match.containedObjects.Count].Contains(occurrence.TermId))
                    {
                        match.containedObjects.Add(match.containedObjects.Count);
                        match.endHeadID = occurrence.HeadId;
                        match.endPosition.TermIndex = occurrence.Position;
                        // The end character index is the length of the term's string, so the end
                        // position marks the end of the last matched word.
                        match.endPosition.TermCharacterIndex = AllTerms[occurrence.TermId].Length;
                        if (match.proxPositionInHeadID.ContainsKey(occurrence.HeadId))
                        {
                            if (match.proxPositionInHeadID[occurrence.HeadId] == null)
                                match.proxPositionInHeadID[occurrence.HeadId] = new HashSet<int>();
                            match.proxPositionInHeadID[occurrence.HeadId].Add(occurrence.Position);
                        }
                        else
                            match.proxPositionInHeadID.Add(occurrence.HeadId, new HashSet<int>() { occurrence.Position });
                        // Once every slot is filled, the match leaves CurrentMatches. It is folded
                        // into the last finished match when both lie in the same submission and
                        // the last one ends at or after this one's start; otherwise it is
                        // appended. Example: phrase "a a" over content [a, a, a] finishes 0–1 and
                        // then 1–2, and these merge into one match from 0 to 2.
                        if (match.containedObjects.Count == TermSets.Count)
                        {
                            CurrentMatches.RemoveAt(i);

                            if (FinishedMatches.Count > 0)
                            {
                                var lastMatch = (PartialMatchRev)FinishedMatches[FinishedMatches.Count - 1];
                                if (lastMatch.endHeadID == match.startHeadID && lastMatch.endPosition.TermIndex >= match.startPosition.TermIndex)
                                {
                                    lastMatch.endHeadID = match.endHeadID;
                                    lastMatch.endPosition = match.endPosition;
                                    foreach (var key in match.proxPositionInHeadID.Keys)
                                    {
                                        if (lastMatch.proxPositionInHeadID.ContainsKey(key))
                                        {
                                            lastMatch.proxPositionInHeadID[key].UnionWith(match.proxPositionInHeadID[key]);
                                        }
                                        else
                                        {
                                            lastMatch.proxPositionInHeadID.Add(key, match.proxPositionInHeadID[key]);
                                        }
                                    }
                                    // continue only moves on to the next open match. The merged
                                    // match is not stored, because its span and positions now live
                                    // in lastMatch.
                                    continue;
                                }
                                else
                                {
                                    FinishedMatches.Add(match);
                                }
                            }
                            else
                            {
                                FinishedMatches.Add(match);
                            }
                        }
                    }
                }

                // Every occurrence of a first-slot term also starts a new match, even one that
                // just extended or finished another, so overlapping phrases are all found.
                // Example: phrase "a b" over [a, x, a, b] starts a match at 0, drops it at 2 where
                // a second match starts, and finishes that one at 2–3.
                if (TermSets[0].Contains(occurrence.TermId))
                {
                    CurrentMatches.Add(new PartialMatchRev(occurrence.HeadId, occurrence.HeadId, new Position(occurrence.Position, 0), new Position(occurrence.Position, AllTerms[occurrence.TermId].Length), false));
                    (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).containedObjects.Add(0);
                    if (!(CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.ContainsKey(occurrence.HeadId))
                        (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.Add(occurrence.HeadId, new HashSet<int>() { occurrence.Position });
                }
            }

            // Each finished match names its submission through startHeadID. That submission's
            // section-one ranges are read whenever the submission changes. Each range is listed on
            // currentToken once and credited with the related positions of the whole content, not
            // just the matched words; a second finished match in the same submission credits the
            // ranges again.
            var dh = 0;
            var tempShared = new List<IHitConnectorRange>();
            foreach (PartialMatchRev match in FinishedMatches)
            {
                // First finds the submission in every case, because startHeadID was taken from an
                // occurrence built from one of these docs.
                var doc = docs.First(x => x.SubmissionId == match.startHeadID);
                if (doc.SubmissionId != dh)
                {
                    dh = doc.SubmissionId;
                    tempShared = sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][dh].ToList();
                }
                for (var i = tempShared.Count - 1; i >= 0; --i)
                {
                    if (!currentToken.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
                        currentToken.RangesByRangeGroupingThenHeaders.Add(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
                    if (!currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(dh))
                        currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Add(dh, new List<IHitConnectorRange>());
                    if (!currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][dh].Contains(tempShared[i]))
                        currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][dh].Add(tempShared[i]);
                    var positionsRelated = new List<int>();
                    for (int j = 0; j < doc.Content.Length; ++j)
                    {
                        if (currentToken.RelatedTermsForRangeGrouping[parseEngine.RangeId].ContainsKey(doc.Content[j]))
                            positionsRelated.Add(j);
                    }
                    //We set the whole item length here since we are referring to the full comment
                    tempShared[i].ItemLength = doc.Content.Length;
                    tempShared[i].HitCount += positionsRelated.Count;
                }
            }
            // On the first call currentAction is the default pair, so the new token becomes the
            // accumulator under INTERSECT. Otherwise resolve folds the token in, and the op is
            // reset to INTERSECT for the next caller.
            if (currentAction.Equals(default(KeyValuePair<IComplexToken, TOKENTYPE>)))
            {
                currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentToken, TOKENTYPE.INTERSECT);
                return;
            }
            resolve(ref currentAction, currentToken, parseEngine.Book);
            currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentAction.Key, TOKENTYPE.INTERSECT);
        }

        #region Token / Query Compiling

        /// <summary>
        /// Reads the distance from the bracket header that ConvertPhraseToProx puts before the
        /// terms, then resolves an ordered proximity over submissions. Starting at 0 on a converted
        /// list ["[" "@", ":", "0", ":", terms…, "]"], it skips the first two tokens, parses "0" as
        /// the range, skips the next ":", and resolution begins at index 4. int.Parse throws
        /// FormatException if that token's text is not an integer.
        /// </summary>
        private static void CommunityOrderedProx(ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, IInternalSearchManager parseEngine, List<ComplexToken> tokens, ref int formattedPosition, HashSet<int> filter, bool generateRanges)
        {
            ++formattedPosition; //Open Quote
            ++formattedPosition; //Open ZERO
            var Range = int.Parse(tokens[formattedPosition++].QueryTokens[0].Token);
            ++formattedPosition; //Close SQUARE

            CommunityOrderedProxResolution(ref currentAction, tokens, parseEngine, ref formattedPosition, Range, filter, generateRanges);
        }

        // This method resolves queries in the form of "[ x y z ]:0"
        // It ensures that the strings occurr adjacent to each other in that order
        private static void CommunityOrderedProxResolution(ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, List<ComplexToken> tokens, IInternalSearchManager parseEngine, ref int formattedPosition, int range, HashSet<int> filter, bool generateRanges)
        {
            // Term collection follows the other resolvers, with guards for a token that has no
            // related terms at all: such a token adds no ids, and its slot is just its existing
            // Terms. Occurrences of every collected term id across submissions then drive an
            // ordered match that never leaves its header. Finished matches become one range each.
            var TermSets = new List<HashSet<int>>();
            var AllTerms = new Dictionary<int, string>();
            var currentToken = new ComplexToken();
            currentToken.RelatedTermsForRangeGrouping.Add(parseEngine.RangeId, AllTerms);

            while (formattedPosition < tokens.Count())
            {
                var current = tokens[formattedPosition++];
                if ((current.ParseState & ParseResult.TERM) == ParseResult.TERM)
                {
                    // A ZeroResult token ends collection here, as well as a FalseTerm one.
                    if (current.ParseState.HasFlag(ParseResult.FalseTerm) || current.ParseState.HasFlag(ParseResult.ZeroResult))
                    {
                        break;
                    }
                    else if (current.ParseState.HasFlag(ParseResult.ResolveWildCardFromLeft))
                    {
                        // A left wildcard adds its first related id only when the token has
                        // related terms for RangeId.
                        if (current.RelatedTermsForRangeGrouping.Any() && current.RelatedTermsForRangeGrouping[parseEngine.RangeId].Any())
                        {
                            current.Terms.Add(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].First().Key);
                        }
                    }
                    else
                    {
                        if (current.RelatedTermsForRangeGrouping.Any())
                        {
                            current.Terms.UnionWith(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].Keys);
                        }
                    }
                    TermSets.Add(new HashSet<int>(current.Terms));
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            if (current.RelatedTermsForRangeGrouping.Any())
                            {
                                AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                            }
                        }
                    }
                }
                else
                {
                    if (current.ParseState == (ParseResult)0x400000000000)
                    {
                        break;
                    }
                    TermSets.Last().UnionWith(current.Terms);
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            if (current.RelatedTermsForRangeGrouping.Any() && current.RelatedTermsForRangeGrouping[parseEngine.RangeId].Any())
                            {
                                AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                            }
                        }
                    }
                }

                if (formattedPosition < tokens.Count() && (tokens[formattedPosition].ParseState & (ParseResult)0x100000000000) == (ParseResult)0x100000000000)
                {
                    ++formattedPosition;
                }
            }

            // The occurrence list is requested with every collected term id at once, with no
            // submission filter passed.
            var docOccurences = parseEngine.Book.Community.GetAllSubmissionOccurrences(currentToken.Terms.ToArray());
            var CurrentMatches = new List<PartialMatchRev>();
            var FinishedMatches = new List<PartialMatchRev>();
            foreach (var occurence in docOccurences)
            {
                for (var i = CurrentMatches.Count - 1; i >= 0; --i)
                {
                    var match = CurrentMatches[i];

                    var distance = 0;
                    // A match never spans two headers here. An occurrence from another header
                    // removes it, and within a header a gap of at most range words lets it
                    // continue.
                    if (occurence.HeadId == match.endHeadID)
                        distance = occurence.Position - match.endPosition.TermIndex - 1;
                    else
                    {
                        CurrentMatches.RemoveAt(i);
                        continue;
                    }

                    if (distance > range)
                    {
                        CurrentMatches.RemoveAt(i);
                    }
                    else if (TermSets[match.containedObjects.Count].Contains(occurence.TermId))
                    {
                        match.containedObjects.Add(match.containedObjects.Count);
                        match.endHeadID = occurence.HeadId;
                        match.endPosition.TermIndex = occurence.Position;
                        match.endPosition.TermCharacterIndex = AllTerms[occurence.TermId].Length;
                        if (match.proxPositionInHeadID.ContainsKey(occurence.HeadId))
                        {
                            if (match.proxPositionInHeadID[occurence.HeadId] == null)
                                match.proxPositionInHeadID[occurence.HeadId] = new HashSet<int>();
                            match.proxPositionInHeadID[occurence.HeadId].Add(occurence.Position);
                        }
                        else
                            match.proxPositionInHeadID.Add(occurence.HeadId, new HashSet<int>() { occurence.Position });
                        if (match.containedObjects.Count == TermSets.Count)
                        {
                            CurrentMatches.RemoveAt(i);
                            // A completed match is merged into the previous finished one when
                            // MergeOverlappingMatches reports an overlap, and appended otherwise.
                            // That check needs all four head ids in HeaderToSpine, so heads
                            // outside the spine are never merged and each finished match is
                            // appended.
                            if (FinishedMatches.Count > 0)
                            {
                                var lastMatch = FinishedMatches[FinishedMatches.Count - 1];
                                if (!MergeOverlappingMatches(parseEngine, match, ref lastMatch))
                                {
                                    FinishedMatches.Add(match);
                                }
                            }
                            else
                            {
                                FinishedMatches.Add(match);
                            }
                        }
                    }
                }

                if (TermSets[0].Contains(occurence.TermId))
                {
                    CurrentMatches.Add(new PartialMatchRev(occurence.HeadId, occurence.HeadId, new Position(occurence.Position, 0), new Position(occurence.Position, AllTerms[occurence.TermId].Length), false));
                    CurrentMatches[CurrentMatches.Count - 1].containedObjects.Add(0);
                    if (!CurrentMatches[CurrentMatches.Count - 1].proxPositionInHeadID.ContainsKey(occurence.HeadId))
                        CurrentMatches[CurrentMatches.Count - 1].proxPositionInHeadID.Add(occurence.HeadId, new HashSet<int>() { occurence.Position });
                }
            }

            // popupid numbers the finished matches from 1 and is passed as the id of that match's
            // range.
            var popupid = 1;
            foreach (var match in FinishedMatches)
            {
                // Without generateRanges only the header ids reach HitDocs; with it, the matched
                // positions are recorded per header.
                foreach (var item in match.proxPositionInHeadID)
                {
                    if (generateRanges)
                        currentToken.AddPositionInHeader(item.Key, item.Value);
                    else
                        currentToken.HitDocs.Add(item.Key);
                }

                if (generateRanges)
                {
                    // The single range lies in the end header and runs from the start position to
                    // the end position. Its starting hit count is the number of positions recorded
                    // in that header.
                    InsertNewRange(parseEngine, currentToken, popupid,
                        match.endHeadID,
                        match.startPosition,
                        match.endPosition, (match.proxPositionInHeadID.ContainsKey(match.endHeadID) && match.proxPositionInHeadID[match.endHeadID] != null) ? match.proxPositionInHeadID[match.endHeadID].Count : 0);
                }
                ++popupid;
            }
            if (currentAction.Equals(default(KeyValuePair<IComplexToken, TOKENTYPE>)))
            {
                currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentToken, TOKENTYPE.INTERSECT);
                return;
            }
            resolve(ref currentAction, currentToken, parseEngine.Book);
            currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentAction.Key, TOKENTYPE.INTERSECT);
        }

        /// <summary>
        /// Builds the query tree for parseEngine and, on request, evaluates it. RecursiveBuildTree
        /// receives a new list of every formatted token's Clone(), so changes to that list leave
        /// parseEngine.formattedTokens as it was. Cancellation is checked once the tree is built.
        /// With enumerateHits, EnumerateHits replaces the root with its result, and a root whose
        /// only group is a community group has its GroupResultToken set to null.
        /// </summary>
        public static PreProcessGroup PreProcessParseEngine(IInternalSearchManager parseEngine, HashSet<int> filter, bool enumerateHits, bool generateRanges, System.Threading.CancellationToken token)
        {
            PreProcessGroup rootPpg = RecursiveBuildTree(new List<ComplexToken>(parseEngine.formattedTokens.Select(X => X.Clone()).ToList()), parseEngine.RangeId, token, false);

            token.ThrowIfCancellationRequested();

            if (enumerateHits)
                rootPpg = EnumerateHits(rootPpg, parseEngine, parseEngine.Book, filter, generateRanges, token);

            if (rootPpg.Groups.Count == 1 && rootPpg.Groups[0].IsCommunity)
            {
                rootPpg.GroupResultToken = null;
            }

            return rootPpg;
        }

        /// <summary>
        /// Handles an entry of the EXCEPT-phrase kind. With no result yet, it unions a run of
        /// entries whose Value is exactly EXCEPT|Phrase or INTERSECT, takes one group for each
        /// EXCEPT|Phrase entry, and stops when the groups run out. When a result already exists, it
        /// subtracts the current entry from it instead. coveredGroups counts the groups consumed,
        /// and ctr indexes PreProcesssedTokens.
        /// </summary>
        private static IComplexToken ProcessNotGroup(PreProcessGroup preProcessGroup, RALROZA.Interfaces.IBookClass book, IComplexToken resultToken, ref int coveredGroups, ref int ctr, bool generateRanges)
        {
            if (resultToken == null)
            {
                while (coveredGroups < preProcessGroup.Groups.Count && ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == ((long)TOKENTYPE.EXCEPT | (long)TERMTOKENTYPE.Phrase) || preProcessGroup.PreProcesssedTokens[ctr].Value == TOKENTYPE.INTERSECT))
                {
                    if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == ((long)TOKENTYPE.EXCEPT | (long)TERMTOKENTYPE.Phrase))
                    {
                        // When the value has this bit set, the entry's token is replaced by the
                        // result of the group it stands for before the union.
                        if (((long)preProcessGroup.PreProcesssedTokens[ctr].Value & 0x100000000) == 0x100000000)
                        {
                            preProcessGroup.PreProcesssedTokens[ctr] = new KeyValuePair<IComplexToken, TOKENTYPE>(preProcessGroup.Groups[coveredGroups].GroupResultToken, preProcessGroup.PreProcesssedTokens[ctr].Value);
                        }
                        // resolveSimple adopts the first token when resultToken is null, so the
                        // first EXCEPT|Phrase entry seeds the union and the later ones merge into
                        // it.
                        resolveSimple(preProcessGroup.PreProcesssedTokens[ctr].Key, ref resultToken, TOKENTYPE.UNION, book);
                        ++coveredGroups;
                    }
                    ++ctr;
                }

                // ctr is left on the last entry consumed rather than the first one not consumed,
                // so a caller that advances ctr after this call resumes at the right entry.
                --ctr;
                return resultToken;
            }
            else
            {
                resolveSimple(preProcessGroup.PreProcesssedTokens[ctr].Key, ref resultToken, TOKENTYPE.EXCEPT, book);
                ++coveredGroups;
                return resultToken;
            }
        }

        /// <summary>
        /// Folds the result of one group entry into resultToken. The operator is the Value of the
        /// entry before ctr, or INTERSECT when ctr is 0, and an EXCEPT flag on the entry two back
        /// turns the step into a subtraction. Community entries accumulate separately in
        /// preProcessGroup.CommunityResultToken. They become the result only when there is no
        /// result yet or the result is itself a community token.
        /// </summary>
        private static IComplexToken ProcessGroup(PreProcessGroup preProcessGroup, RALROZA.Interfaces.IBookClass book, IComplexToken resultToken, ref int coveredGroups, int ctr, bool generateRanges)
        {
            bool isNotGroup = ctr - 2 >= 0 ? preProcessGroup.PreProcesssedTokens[ctr - 2].Value.HasFlag(TOKENTYPE.EXCEPT) : false;
            var lastOp = TOKENTYPE.INTERSECT;
            if (ctr != 0)
                lastOp = preProcessGroup.PreProcesssedTokens[ctr - 1].Value;
            if (preProcessGroup.IsCommunity || preProcessGroup.PreProcesssedTokens[ctr].Key.IsCommunity)
            {
                var communityToken = preProcessGroup.CommunityResultToken;
                resolveSimple(preProcessGroup.PreProcesssedTokens[ctr].Key, ref communityToken, lastOp, book);
                communityToken.IsCommunity = true;
                preProcessGroup.CommunityResultToken = communityToken;
                if (resultToken == null || resultToken.IsCommunity)
                    resultToken = communityToken;
            }
            else if (isNotGroup)
            {
                resolveSimple(preProcessGroup.PreProcesssedTokens[ctr].Key, ref resultToken, TOKENTYPE.EXCEPT, book);
            }
            else
            {
                resolveSimple(preProcessGroup.PreProcesssedTokens[ctr].Key, ref resultToken, lastOp, book);
            }
            ++coveredGroups;
            return resultToken;
        }

        /// <summary>
        /// Runs one step of a fielded search and returns the token that represents it; the entry's
        /// Section1 flag tells ProcessSpecificField which section to work on. On the last entry
        /// with a section-two result, that result replaces the entry's token and its HitDocs become
        /// its headers under RangeId. Otherwise the section-one result is returned. Either token is
        /// flagged IsCommunity only when every entry's Value is COMMUNITY.
        /// </summary>
        private static IComplexToken ProcessFielded(PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, ref KeyValuePair<IComplexToken, TOKENTYPE> section1FieldResult, ref KeyValuePair<IComplexToken, TOKENTYPE> section2FieldResult, ref int coveredGroups, int ctr, bool generateRanges)
        {
            ProcessSpecificField(preProcessGroup.PreProcesssedTokens[ctr].Key.ParseState.HasFlag(ParseResult.Section1), preProcessGroup, parseEngine, filter, ref section1FieldResult, ref section2FieldResult, ref coveredGroups, ctr, generateRanges);

            if (ctr == preProcessGroup.PreProcesssedTokens.Count - 1 && section2FieldResult.Key is not null)
            {
                preProcessGroup.PreProcesssedTokens[ctr] = new KeyValuePair<IComplexToken, TOKENTYPE>(section2FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Value);
                // HitDocs is reset only when the token has a group for RangeId; otherwise it keeps
                // whatever it already held.
                if (section2FieldResult.Key.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
                    section2FieldResult.Key.HitDocs = new HashSet<int>(section2FieldResult.Key.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys);
                if (section2FieldResult.Key is not null && preProcessGroup.PreProcesssedTokens.All(x => x.Value == TOKENTYPE.COMMUNITY))
                {
                    section2FieldResult.Key.IsCommunity = true;
                }
                return section2FieldResult.Key;
            }
            else if (section1FieldResult.Key is not null && preProcessGroup.PreProcesssedTokens.All(x => x.Value == TOKENTYPE.COMMUNITY))
            {
                section1FieldResult.Key.IsCommunity = true;
            }
            return section1FieldResult.Key;
        }

        // is section
        private static void ProcessSpecificField(bool isSection1, PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, ref KeyValuePair<IComplexToken, TOKENTYPE> section1FieldResult, ref KeyValuePair<IComplexToken, TOKENTYPE> section2FieldResult, ref int coveredGroups, int ctr, bool generateRanges)
        {
            // Section one: the entry's Value names the field, and the matching seeding routine
            // adds ranges for the entry's terms. The annotations-and-notes field runs the note
            // seeding and then the highlight seeding. resolve then folds the seeded token into
            // section1FieldResult and creates the accumulator when this is the first field.
            if (isSection1 && preProcessGroup.PreProcesssedTokens[ctr].Key.ParseState.HasFlag(ParseResult.ResolveField))
            {
                if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Toc)
                    ResolveField(parseEngine, preProcessGroup.PreProcesssedTokens[ctr].Key, filter);
                else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Annotations)
                    ResolveHighlight(parseEngine, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, filter);
                else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.AnnotationsAndNotes)
                {
                    ResolveNote(parseEngine, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, filter);
                    ResolveHighlight(parseEngine, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, filter);
                }
                else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Notes)
                {
                    ResolveNote(parseEngine, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, filter);
                }
                else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Community)
                {
                    ResolveSubmission(parseEngine, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, filter);
                }
                resolve(ref section1FieldResult, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, parseEngine.Book);
                return;
            }
            else if (!isSection1 && preProcessGroup.PreProcesssedTokens[ctr].Key.ParseState.HasFlag(ParseResult.ResolveField))
            {
                // Section two, for an entry without a closing bracket. A term entry is counted
                // inside section one's ranges by the *Term resolver for its field. A Phrase entry
                // instead uses the group's first entry to learn the field, runs that field's
                // phrase resolver and consumes one group. Afterwards the entry is scored as
                // fielded, except for community fields, and folded into section2FieldResult.
                if (!preProcessGroup.PreProcesssedTokens[ctr].Key.QueryTokens.Select(X => X.Type).Contains(TOKENTYPE.CLOSESQUARE))
                {
                    if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Toc)
                        ResolveFieldTerm(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter, generateRanges);
                    else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Annotations)
                        ResolveHighlightTerm(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter, generateRanges);
                    else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.AnnotationsAndNotes)
                    {
                        // The note pass runs before the highlight pass, and both write into the
                        // same entry token.
                        ResolveNoteTerm(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter, generateRanges);
                        ResolveHighlightTerm(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter, generateRanges);
                    }
                    else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Notes)
                    {
                        ResolveNoteTerm(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter, generateRanges);
                    }
                    else if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)INTERNALFIELDTOKENTYPE.Community)
                    {
                        ResolveSubmissionTerm(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter, generateRanges);
                    }
                    else if ((long)preProcessGroup.PreProcesssedTokens[0].Value == (long)INTERNALFIELDTOKENTYPE.Toc)
                    {
                        // Under a field named by the group's first entry, only a Phrase entry is
                        // resolved; any other value goes straight to scoring and folding without a
                        // resolver.
                        if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)TERMTOKENTYPE.Phrase)
                        {
                            ResolveFieldPhrase(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter);
                            ++coveredGroups;
                        }
                    }
                    else if ((long)preProcessGroup.PreProcesssedTokens[0].Value == (long)INTERNALFIELDTOKENTYPE.Annotations)
                    {
                        if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)TERMTOKENTYPE.Phrase)
                        {
                            ResolveHighlightPhrase(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter);
                            ++coveredGroups;
                        }
                    }
                    else if ((long)preProcessGroup.PreProcesssedTokens[0].Value == (long)INTERNALFIELDTOKENTYPE.AnnotationsAndNotes)
                    {
                        if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)TERMTOKENTYPE.Phrase)
                        {
                            ResolveHighlightPhrase(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, filter);
                            // The highlight-phrase result is scored and folded into
                            // section2FieldResult first, and the op is then set to UNION.
                            // HandleNotePhrase then empties this entry's ranges and scores and
                            // refills them with note-phrase hits. The scoring and resolve after
                            // the chain therefore add those note hits to section2FieldResult as a
                            // union rather than an intersection.
                            ScoreToken(preProcessGroup.PreProcesssedTokens[ctr].Key, parseEngine, parseEngine.Book, 1, true);
                            resolve(ref section2FieldResult, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, parseEngine.Book);
                            section2FieldResult = new KeyValuePair<IComplexToken, TOKENTYPE>(section2FieldResult.Key, TOKENTYPE.UNION);
                            var tokens = preProcessGroup.Groups[coveredGroups].Groups.First().PreProcesssedTokens.Select(X => X.Key as ComplexToken).ToList();
                            section1FieldResult = HandleNotePhrase(preProcessGroup, parseEngine, filter, section1FieldResult, coveredGroups, ctr);
                            ++coveredGroups;
                        }
                    }
                    else if ((long)preProcessGroup.PreProcesssedTokens[0].Value == (long)INTERNALFIELDTOKENTYPE.Notes)
                    {
                        if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value == (long)TERMTOKENTYPE.Phrase)
                        {
                            section1FieldResult = HandleNotePhrase(preProcessGroup, parseEngine, filter, section1FieldResult, coveredGroups, ctr);
                            ++coveredGroups;
                        }
                    }

                    // Community entries are not scored here, so their ranges keep the HitCount and
                    // ItemLength set by ResolveSubmissionTerm; a fielded ScoreToken would reset
                    // both to 0.
                    if ((long)preProcessGroup.PreProcesssedTokens[ctr].Value != (long)INTERNALFIELDTOKENTYPE.Community)
                        ScoreToken(preProcessGroup.PreProcesssedTokens[ctr].Key, parseEngine, parseEngine.Book, 1, true);
                    resolve(ref section2FieldResult, preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken, parseEngine.Book);
                    return;
                }
            }

            // set section modifier token
            if (new TOKENTYPE[] { TOKENTYPE.INTERSECT, TOKENTYPE.UNION }.Contains(preProcessGroup.PreProcesssedTokens[ctr].Key.QueryTokens.First().Type))
            {
                // An entry whose first query token is INTERSECT or UNION only changes the op
                // stored with the section result, and that op decides how resolve folds in the
                // next field. Section one keeps its default pair until a field has been resolved,
                // because a default pair is what tells resolve to start a new accumulator.
                if (isSection1)
                {
                    if(!section1FieldResult.Equals(default(KeyValuePair<IComplexToken, TOKENTYPE>)))
                        section1FieldResult = new KeyValuePair<IComplexToken, TOKENTYPE>(section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key.QueryTokens.First().Type);
                }
                else
                {
                    section2FieldResult = new KeyValuePair<IComplexToken, TOKENTYPE>(section2FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key.QueryTokens.First().Type);
                }
            }
        }

        /// <summary>
        /// Re-resolves the current entry as a note phrase. The phrase tokens come from the first
        /// subgroup of the group at coveredGroups. The entry's token gets empty range and score
        /// maps and is stored back in a rebuilt pair, since a KeyValuePair cannot be changed in
        /// place. ResolveNotePhrase then merges the note-phrase result into it, and
        /// section1FieldResult is returned as passed in.
        /// </summary>
        private static KeyValuePair<IComplexToken, TOKENTYPE> HandleNotePhrase(PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, KeyValuePair<IComplexToken, TOKENTYPE> section1FieldResult, int coveredGroups, int ctr)
        {
            var tokens = preProcessGroup.Groups[coveredGroups].Groups.First().PreProcesssedTokens.Select(X => X.Key as ComplexToken).ToList();
            var t = preProcessGroup.PreProcesssedTokens[ctr].Key;
            t.RangesByRangeGroupingThenHeaders = new Dictionary<int, Dictionary<int, List<IHitConnectorRange>>>();
            t.ScoreDataByHeader = new Dictionary<int, IScoreData>();
            preProcessGroup.PreProcesssedTokens[ctr] = new KeyValuePair<IComplexToken, TOKENTYPE>(t, preProcessGroup.PreProcesssedTokens[ctr].Value);
            ResolveNotePhrase(parseEngine, section1FieldResult.Key, preProcessGroup.PreProcesssedTokens[ctr].Key, tokens, filter);
            return section1FieldResult;
        }

        /// <summary>
        /// Runs an unordered proximity over the group's ComplexToken entries, folds the result into
        /// section1FieldResult and scores it as fielded. It then sets ctr to the entry count so the
        /// caller's scan of this group ends. The ctr passed to Prox indexes the filtered list,
        /// which lines up with PreProcesssedTokens only when every key is a ComplexToken.
        /// </summary>
        private static IComplexToken ProcessProximity(PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, ref KeyValuePair<IComplexToken, TOKENTYPE> section1FieldResult, ref int ctr, bool generateRanges)
        {
            Prox(ref section1FieldResult, parseEngine, preProcessGroup.PreProcesssedTokens.Select(X => X.Key).OfType<ComplexToken>().ToList(), ref ctr, filter, generateRanges);
            var resultToken = section1FieldResult.Key as ComplexToken;
            ScoreToken(resultToken, parseEngine, parseEngine.Book, 1, true);
            ctr = preProcessGroup.PreProcesssedTokens.Count;
            return resultToken;
        }

        /// <summary>
        /// Ordered variant of ProcessProximity. When the entries are not already bracketed,
        /// ConvertPhraseToProx wraps them in a header with distance 0, so a phrase becomes an
        /// ordered proximity whose words must be adjacent.
        /// </summary>
        private static IComplexToken ProcessOrderedProximity(PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, ref KeyValuePair<IComplexToken, TOKENTYPE> section1FieldResult, ref int ctr, bool generateRanges)
        {
            OrderedProx(ref section1FieldResult, parseEngine, ConvertPhraseToProx(preProcessGroup.PreProcesssedTokens.Select(X => X.Key).OfType<ComplexToken>().ToList()), ref ctr, filter, generateRanges);
            var resultToken = section1FieldResult.Key as ComplexToken;
            ScoreToken(resultToken, parseEngine, parseEngine.Book, 1, true);
            ctr = preProcessGroup.PreProcesssedTokens.Count;
            return resultToken;
        }

        /// <summary>
        /// Community variant: the ordered match runs over submissions, no scoring is done, and the
        /// result is flagged IsCommunity when every entry's Value is COMMUNITY.
        /// </summary>
        private static IComplexToken ProcessCommunityOrderedProximity(PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, ref KeyValuePair<IComplexToken, TOKENTYPE> section1FieldResult, ref int ctr, bool generateRanges)
        {
            CommunityOrderedProx(ref section1FieldResult, parseEngine, ConvertPhraseToProx(preProcessGroup.PreProcesssedTokens.Select(X => X.Key).OfType<ComplexToken>().ToList()), ref ctr, filter, generateRanges);
            var resultToken = section1FieldResult.Key as ComplexToken;
            ctr = preProcessGroup.PreProcesssedTokens.Count;

            if (section1FieldResult.Key is not null && preProcessGroup.PreProcesssedTokens.All(x => x.Value == TOKENTYPE.COMMUNITY))
            {
                section1FieldResult.Key.IsCommunity = true;
            }

            return resultToken;
        }

        /// <summary>
        /// Resolves a plain term entry, or a run of entries chained by one operator, and folds it
        /// into resultToken. With generateRanges, an entry followed by UNION or INTERSECT and then
        /// a chain-building entry starts a chain. ConstructTermChain merges the run into one token,
        /// the OR or AND resolver finds its occurrences, ScoreToken scores it from raw term counts,
        /// and the chain is combined with the result. Without generateRanges only the single-entry
        /// path runs, and it just fills the entry's HitDocs.
        /// </summary>
        private static void ProcessTerms(PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, ref IComplexToken resultToken, ref int ctr, bool generateRanges, CancellationToken cancelToken)
        {
            bool isNotGroup = ctr - 2 >= 0 ? preProcessGroup.PreProcesssedTokens[ctr - 2].Value.HasFlag(TOKENTYPE.EXCEPT) : false;

            if (generateRanges && ctr + 2 < preProcessGroup.PreProcesssedTokens.Count() && preProcessGroup.PreProcesssedTokens[ctr + 1].Value == TOKENTYPE.UNION && new TOKENTYPE[] { TOKENTYPE.BUILDORdTERMCHAIN, TOKENTYPE.BUILDORdQUERYCHAIN }.Contains(preProcessGroup.PreProcesssedTokens[ctr + 2].Value))
            {
                IComplexToken orResultToken = ConstructTermChain(TOKENTYPE.UNION, preProcessGroup, parseEngine, filter, ref ctr);
                if (generateRanges)
                {
                    ResolveORedTermChain(parseEngine, orResultToken, filter, cancelToken);
                    ScoreToken(orResultToken, parseEngine, parseEngine.Book, 1, false);
                    // For a NOT group the chain token is the receiver: ExceptWith is called on it
                    // with the previous result as argument, and it then becomes the result.
                    if (isNotGroup)
                    {
                        resolveSimple(resultToken, ref orResultToken, TOKENTYPE.EXCEPT, parseEngine.Book);
                        resultToken = orResultToken;
                    }
                    else
                    {
                        resolveSimple(orResultToken, ref resultToken, TOKENTYPE.UNION, parseEngine.Book);
                    }
                }
            }
            else if (generateRanges && ctr + 2 < preProcessGroup.PreProcesssedTokens.Count() && preProcessGroup.PreProcesssedTokens[ctr + 1].Value == TOKENTYPE.INTERSECT && new TOKENTYPE[] { TOKENTYPE.BUILDORdTERMCHAIN, TOKENTYPE.BUILDORdQUERYCHAIN }.Contains(preProcessGroup.PreProcesssedTokens[ctr + 2].Value))
            {
                IComplexToken andResultToken = ConstructTermChain(TOKENTYPE.INTERSECT, preProcessGroup, parseEngine, filter, ref ctr);
                if (generateRanges)
                {
                    // The AND resolver lists ranges only in headers that contain every term of the
                    // chain, and the chain is then intersected into the result.
                    ResolveANDedTermChain(parseEngine, andResultToken, filter, cancelToken);
                    ScoreToken(andResultToken, parseEngine, parseEngine.Book, 1, false);
                    if (isNotGroup)
                    {
                        resolveSimple(resultToken, ref andResultToken, TOKENTYPE.EXCEPT, parseEngine.Book);
                        resultToken = andResultToken;
                    }
                    else
                    {
                        resolveSimple(andResultToken, ref resultToken, TOKENTYPE.INTERSECT, parseEngine.Book);
                    }
                }
            }
            else
            {
                // Single entry: the operator comes from the entry before it, or is INTERSECT when
                // ctr is 0. The entry's own terms are resolved as an OR chain of one, so every
                // occurrence of any of its term ids becomes a range.
                var lastOp = TOKENTYPE.INTERSECT;
                if (ctr != 0)
                    lastOp = preProcessGroup.PreProcesssedTokens[ctr - 1].Value;
                var next = preProcessGroup.PreProcesssedTokens[ctr];
                var comparionToken = next.Key;
                if (generateRanges)
                {
                    ResolveORedTermChain(parseEngine, comparionToken, filter, cancelToken);
                    ScoreToken(comparionToken, parseEngine, parseEngine.Book, 1, false);
                    if (isNotGroup)
                    {
                        resolveSimple(resultToken, ref comparionToken, TOKENTYPE.EXCEPT, parseEngine.Book);
                        resultToken = comparionToken;
                    }
                    else
                    {
                        resolveSimple(comparionToken as ComplexToken, ref resultToken, lastOp, parseEngine.Book);
                    }
                }
                else
                {
                    // Without ranges, only the ids of headers within filter that contain any of
                    // the entry's terms are kept, and the entry is not folded into resultToken.
                    comparionToken.HitDocs = new HashSet<int>(parseEngine.Book.MetaContent.GetAllDocsForTermWithin(comparionToken.Terms, filter));
                }
            }
        }

        /// <summary>
        /// Merges a run of entries joined by the same operator into the first entry's token and
        /// leaves ctr on the last entry merged. Example: entries [A, UNION, B, UNION, C, INTERSECT,
        /// D] at ctr 0, with B and C chain-building entries, merge B and then C into A, stop at
        /// INTERSECT, and leave ctr at 4.
        /// </summary>
        private static ComplexToken ConstructTermChain(TOKENTYPE operation, PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, HashSet<int> filter, ref int ctr)
        {
            var resultToken = preProcessGroup.PreProcesssedTokens[ctr].Key as ComplexToken;
            while (ctr + 2 < preProcessGroup.PreProcesssedTokens.Count() && preProcessGroup.PreProcesssedTokens[ctr + 1].Value == operation && new TOKENTYPE[] { TOKENTYPE.BUILDORdTERMCHAIN, TOKENTYPE.BUILDORdQUERYCHAIN }.Contains(preProcessGroup.PreProcesssedTokens[ctr + 2].Value))
            {
                ctr = ctr + 2;
                if (new TOKENTYPE[] { TOKENTYPE.BUILDORdTERMCHAIN, TOKENTYPE.BUILDORdQUERYCHAIN }.Contains(preProcessGroup.PreProcesssedTokens[ctr].Value))
                    resultToken.MergeWith(preProcessGroup.PreProcesssedTokens[ctr].Key, parseEngine.Book);
            }
            return resultToken;
        }

        /// <summary>
        /// Decides whether the operator following position start, at the same or an outer paren
        /// level, is OR. Example: after start, the tokens "(", "a", "AND", "b", ")", "OR" are read
        /// as follows: the AND sits at depth 1 and is ignored, the ")" brings the depth back to 0,
        /// and the "OR" then returns true.
        /// </summary>
        private static bool NextOpIsOR(List<ComplexToken> tokens, int start)
        {
            ++start;
            var countDelta = 0;
            while (start < tokens.Count)
            {
                if (tokens[start].QueryTokens.First().Type == TOKENTYPE.CLOSEPAREN)
                {
                    --countDelta;
                }
                else if (tokens[start].QueryTokens.First().Type == TOKENTYPE.OPENPAREN)
                {
                    ++countDelta;
                }

                // countDelta goes up at each opening paren and down at each closing one; operators
                // are considered only while it is 0 or below.
                if (countDelta <= 0)
                {
                    if (tokens[start].QueryTokens.Select(X => X.Type).Contains(TOKENTYPE.UNION))
                    {
                        return true;
                    }
                    else if (tokens[start].QueryTokens.Select(X => X.Type).Contains(TOKENTYPE.INTERSECT))
                    {
                        return false;
                    }
                }
                ++start;
            }
            // When no operator follows start at all, the answer is true.
            return true;
        }

        /// <summary>
        /// Fills currentToken.Terms from its related terms for rangeId. The token is returned
        /// unchanged if it has no entry for rangeId, the entry is empty, or the first related
        /// string is empty. A non-wildcard token takes every related id, and a left wildcard with
        /// exactly one candidate takes that candidate. A left wildcard with several candidates
        /// takes only the one whose string equals the query text.
        /// </summary>
        private static ComplexToken ReformatTerms(int rangeId, ComplexToken currentToken)
        {
            if (!currentToken.RelatedTermsForRangeGrouping.ContainsKey(rangeId) || !currentToken.RelatedTermsForRangeGrouping[rangeId].Any() || !currentToken.RelatedTermsForRangeGrouping[rangeId].First().Value.Any())
                return currentToken;

            if (!currentToken.ParseState.HasFlag(ParseResult.ResolveWildCardFromLeft))
                currentToken.Terms.UnionWith(currentToken.RelatedTermsForRangeGrouping[rangeId].Keys);
            else if (currentToken.RelatedTermsForRangeGrouping[rangeId].Keys.Count > 1)
            {
                // Only the candidate strings are lowercased before the comparison. The query text,
                // unescaped when Escaped is set, is compared as given.
                var qt = currentToken.QueryTokens.First();
                var target = qt.Escaped ? qt.Token.UnscapeString() : qt.Token;
                var term = currentToken.RelatedTermsForRangeGrouping[rangeId].FirstOrDefault(x => x.Value.ToLower() == target);

                // FirstOrDefault on a dictionary yields a default pair with a null Value when
                // nothing matches, and Terms is then left unchanged.
                if (term.Value == null)
                    return currentToken;

                currentToken.Terms.Add(term.Key);
            }
            else
                currentToken.Terms.Add(currentToken.RelatedTermsForRangeGrouping[rangeId].First().Key);
            return currentToken;
        }

        /// <summary>
        /// Turns every occurrence of any of the token's term ids within tocFilter into a range and
        /// a recorded position. Each range has id 0, lies in the occurrence's header, runs from
        /// character 0 to the term's length at the occurrence's word, and starts with HitCount 0.
        /// Cancellation is checked once per occurrence and surfaces as OperationCanceledException;
        /// otherwise the method always returns true.
        /// </summary>
        internal static bool ResolveORedTermChain(IInternalSearchManager parseEngine, IComplexToken currentToken, HashSet<int> tocFilter, CancellationToken cancelToken)
        {
            // Every position for the first term in the wildcard
            var allWordOccurrencesInTermHeader = parseEngine.Book.MetaContent.GetAllDocOccurencesWithin(currentToken.Terms, tocFilter);
            // Term string lengths are cached per term id, so GetTermString runs once per distinct
            // term. Example: "river" at word 42 of header 7 gives a range from (42, 0) to (42, 5)
            // under header 7.
            var lengths = new Dictionary<int, int>();
            var sw = new Stopwatch();
            sw.Start();
            foreach (var occurence in allWordOccurrencesInTermHeader)
            {
                var len = -1;
                if (!lengths.ContainsKey(occurence.TermId))
                {
                    lengths.Add(occurence.TermId, parseEngine.Book.Content.GetTermString(occurence.TermId).Length);
                }
                len = lengths[occurence.TermId];
                cancelToken.ThrowIfCancellationRequested();
                InsertNewRange(parseEngine, currentToken, 0, occurence.HeadId, occurence.Position, 0, occurence.Position, len);
                currentToken.AddPositionInHeader(occurence.HeadId, occurence.Position);
            }
            sw.Stop();
            parseEngine.Logger.InfoFormat("Traversed {0} results in the OR chain. Took a total of {1} ms", allWordOccurrencesInTermHeader.Count(), sw.ElapsedMilliseconds);
            return true;
        }

        /// <summary>
        /// Lists ranges only in headers that contain every one of the token's terms. Example: with
        /// filter {1, 2, 3}, term a in headers {1, 2} and term b also in 3, b is searched only in
        /// {1, 2}, the final set is {2}, and only occurrences in header 2 become ranges.
        /// </summary>
        internal static bool ResolveANDedTermChain(IInternalSearchManager parseEngine, IComplexToken currentToken, HashSet<int> tocFilter, CancellationToken cancelToken)
        {
            try
            {
                var allWordOccurrencesInTermHeader = new List<ITermToDoc>();
                var docsForIntersection = tocFilter;
                foreach (var term in currentToken.Terms)
                {
                    cancelToken.ThrowIfCancellationRequested();
                    // Each term is searched only in the headers that held every earlier term, so
                    // the header set can only shrink.
                    var found = parseEngine.Book.MetaContent.GetAllDocOccurencesWithin(new[] { term }, docsForIntersection);
                    //Intersection
                    docsForIntersection = new HashSet<int>(docsForIntersection.Intersect(found.Select(X => X.HeadId)));
                    // Occurrences of earlier terms are kept even in headers that a later term
                    // removes; the second loop filters them by the final header set.
                    allWordOccurrencesInTermHeader = allWordOccurrencesInTermHeader.Concat(found).ToList();
                    // The break fires only while nothing has been collected at all, which means
                    // the first term had no occurrences. A later term with no hits empties
                    // docsForIntersection instead, and then no ranges are made.
                    if (!allWordOccurrencesInTermHeader.Any())
                        break;
                }
                var lengths = new Dictionary<int, int>();
                var sw = new Stopwatch();
                sw.Start();
                foreach (var occurence in allWordOccurrencesInTermHeader)
                {
                    var len = -1;
                    if (!lengths.ContainsKey(occurence.TermId))
                    {
                        lengths.Add(occurence.TermId, parseEngine.Book.Content.GetTermString(occurence.TermId).Length);
                    }
                    len = lengths[occurence.TermId];
                    cancelToken.ThrowIfCancellationRequested();
                    if (docsForIntersection.Contains(occurence.HeadId))
                    {
                        InsertNewRange(parseEngine, currentToken, 0, occurence.HeadId, occurence.Position, 0, occurence.Position, len);
                        currentToken.AddPositionInHeader(occurence.HeadId, occurence.Position);
                    }
                }
                sw.Stop();
                parseEngine.Logger.InfoFormat("Traversed {0} results in the AND chain. Took a total of {1} ms", allWordOccurrencesInTermHeader.Count(), sw.ElapsedMilliseconds);
                return true;
            }
            catch (Exception)
            {
                // Any exception, the cancellation exception included, ends the method with false;
                // ranges inserted before the failure stay on currentToken.
                return false;
            }
        }

        /// <summary>
        /// Rewrites a phrase as an ordered proximity of distance 0 that Prox, OrderedProx and
        /// CommunityOrderedProx can read. Example: ["\"", a, b, "\""] loses its quotes to become
        /// [a, b], gains a closing "]", and gets the four-token header, ending as ["[" "@", ":",
        /// "0", ":", a, b, "]"]. A list that already starts with a bracket keeps its own header and
        /// distance.
        /// </summary>
        internal static List<ComplexToken> ConvertPhraseToProx(List<ComplexToken> tokens)
        {
            ComplexToken queryToken = new ComplexToken();
            if (tokens.First().QueryTokens.Select(X => X.Type).Contains(TOKENTYPE.OPENQUOTE))
            {
                // GetRange returns a new list, so a quoted phrase leaves the caller's list
                // untouched; otherwise the Add and InsertRange below change the list the caller
                // passed.
                tokens = tokens.GetRange(1, tokens.Count - 2);
            }
            if (!tokens.Last().QueryTokens.Select(X => X.Type).Contains(TOKENTYPE.CLOSESQUARE))
            {
                queryToken.QueryTokens = new List<RALROZA.Utility.Interfaces.IQueryToken>();
                queryToken.QueryTokens.Add(new QueryToken("]", TOKENTYPE.CLOSESQUARE));
                // This parse state is the exact value ProxResolution tests to stop collecting
                // terms.
                queryToken.ParseState = (ParseResult)0x8001;
                tokens.Add(queryToken);
            }
            if (!tokens.First().QueryTokens.Select(X => X.Type).Contains(TOKENTYPE.OPENSQUARE))
            {
                // The four prefixed tokens form the header that Prox, OrderedProx and
                // CommunityOrderedProx step over, and "0" is the third of them, the one they parse
                // as the distance.
                var setup = new List<ComplexToken>();
                queryToken = new ComplexToken();
                queryToken.QueryTokens = new List<RALROZA.Utility.Interfaces.IQueryToken>();
                queryToken.QueryTokens.Add(new QueryToken("[", TOKENTYPE.OPENSQUARE));
                queryToken.QueryTokens.Add(new QueryToken("@", TOKENTYPE.DISTANCE));
                queryToken.ParseState = (ParseResult)0x4800;
                setup.Add(queryToken);
                queryToken = new ComplexToken();
                queryToken.QueryTokens = new List<RALROZA.Utility.Interfaces.IQueryToken>();
                queryToken.QueryTokens.Add(new QueryToken(":", TOKENTYPE.CATEGORY));
                queryToken.ParseState = (ParseResult)0x80004004000;
                setup.Add(queryToken);
                queryToken = new ComplexToken();
                queryToken.QueryTokens = new List<RALROZA.Utility.Interfaces.IQueryToken>();
                queryToken.QueryTokens.Add(new QueryToken("0", TOKENTYPE.BUILDORdQUERYCHAIN));
                queryToken.ParseState = (ParseResult)0x4044000;
                setup.Add(queryToken);
                queryToken = new ComplexToken();
                queryToken.QueryTokens = new List<RALROZA.Utility.Interfaces.IQueryToken>();
                queryToken.QueryTokens.Add(new QueryToken(":", TOKENTYPE.CATEGORY));
                queryToken.ParseState = (ParseResult)0x80010004000;
                setup.Add(queryToken);
                tokens.InsertRange(0, setup);
            }
            return tokens;
        }

        /// <summary>
        /// Folds currentToken into the accumulator held in currentAction, according to the op
        /// stored with it. The first call, with the default pair, starts a new ComplexToken that
        /// takes currentToken's community flag and merges currentToken into it. It sets the op to
        /// INTERSECT, so later calls intersect unless the op is changed in between. The raw values
        /// 2048, 1024 and 512 also intersect, and any op not listed leaves the accumulator
        /// unchanged.
        /// </summary>
        private static void resolve(ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, ComplexToken currentToken, RALROZA.Interfaces.IBookClass book)
        {
            //No Current Action, set it to pass the complete set
            if(currentAction.Equals(default(KeyValuePair<IComplexToken, TOKENTYPE>)))
            {
                var token = new ComplexToken();
                token.IsCommunity = currentToken.IsCommunity;
                token.MergeWith(currentToken,book);
                currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(token, TOKENTYPE.INTERSECT);
                return;
            }
            else if ((long)currentAction.Value == (long)TOKENTYPE.INTERSECT)
            {
                // intersect -> keep overlaps
                currentAction.Key.IntersectWith(currentToken, book);
            }
            else if ((long)currentAction.Value == (long)TOKENTYPE.UNION)
            {
                currentAction.Key.MergeWith(currentToken, book);
            }
            else if ((long)currentAction.Value == (long)TOKENTYPE.EXCEPT)
            {
                currentAction.Key.ExceptWith(currentToken, book);
            }
            else if ((long)currentAction.Value == 2048)
            {
                currentAction.Key.IntersectWith(currentToken, book);
            }
            else if ((long)currentAction.Value == 1024)
            {
                currentAction.Key.IntersectWith(currentToken, book);
            }
            else if ((long)currentAction.Value == 512)
            {
                currentAction.Key.IntersectWith(currentToken, book);
            }
        }

        /// <summary>
        /// Same dispatch as resolve, but on a plain token reference. A null resultToken simply
        /// takes the newToken reference, with no new token created, so later operations on the
        /// result act on that same object.
        /// </summary>
        private static void resolveSimple(IComplexToken newToken, ref IComplexToken resultToken, TOKENTYPE action, RALROZA.Interfaces.IBookClass book)
        {
            if (resultToken == null)
            {
                resultToken = newToken;
                return;
            }
            if ((long)action == (long)TOKENTYPE.INTERSECT)
            {
                // intersect -> keep overlaps
                resultToken.IntersectWith(newToken, book);
            }
            else if ((long)action == (long)TOKENTYPE.UNION)
            {
                resultToken.MergeWith(newToken, book);
            }
            else if ((long)action == (long)TOKENTYPE.EXCEPT)
            {
                resultToken.ExceptWith(newToken, book);
            }
            else if ((long)action == 2048)
            {
                resultToken.IntersectWith(newToken, book);
            }
            else if ((long)action == 1024)
            {
                resultToken.IntersectWith(newToken, book);
            }
            else if ((long)action == 512)
            {
                resultToken.IntersectWith(newToken, book);
            }
        }

        #endregion

        #region Range and Result Adders

        /// <summary>
        /// The convenience overloads build Position values from word and character offsets and
        /// forward the call until it reaches the overload that stores the range.
        /// </summary>
        private static void InsertNewRange(IInternalSearchManager parseEngine, IComplexToken target, int searchSpecficId, int headId, int firstWord, int firstOffset, int secondWord, int secondOffset)
        {
            var first = new Position(firstWord, firstOffset);
            var second = new Position(secondWord, secondOffset);
            InsertNewRange(parseEngine, target, searchSpecficId, headId, first, second);
        }

        private static void InsertNewRange(IInternalSearchManager parseEngine, IComplexToken target, int searchSpecficId, int headId, Position first, int secondWord, int secondOffset)
        {
            var second = new Position(secondWord, secondOffset);
            InsertNewRange(parseEngine, target, searchSpecficId, headId, first, second);
        }

        private static void InsertNewRange(IInternalSearchManager parseEngine, IComplexToken target, int searchSpecficId, int headId, int firstWord, int firstOffset, Position second)
        {
            var first = new Position(firstWord, firstOffset);
            InsertNewRange(parseEngine, target, searchSpecficId, headId, first, second);
        }

        /// <summary>
        /// Creates the range with searchSpecficId as its id and sets its HitCount to hitIncrement,
        /// which is 0 unless given.
        /// </summary>
        private static void InsertNewRange(IInternalSearchManager parseEngine, IComplexToken target, int searchSpecficId, int headId, Position first, Position SEcond, int hitIncrement = 0)
        {
            var newRange = new HitConnectorRange(searchSpecficId, first, SEcond);
            newRange.HitCount = hitIncrement;
            InsertNewRange(parseEngine, target, headId, newRange);
        }

        /// <summary>
        /// Stores a range under RangeId and headId, creating the group and the header list on first
        /// use. The range is appended without a duplicate check, so the same object can be listed
        /// twice; InsertNewRangeOrUpdateHitCount is the variant that checks.
        /// </summary>
        private static void InsertNewRange(IInternalSearchManager parseEngine, IComplexToken target, int headId, IHitConnectorRange hitrange)
        {
            if (!target.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
            {
                target.RangesByRangeGroupingThenHeaders.Add(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
            }
            if (!target.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].TryGetValue(headId, out var headrange))
            {
                headrange = new List<IHitConnectorRange>();
                target.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Add(headId, headrange);
            }
            headrange.Add(hitrange);
        }

        /// <summary>
        /// Like InsertNewRange, but lists hitrange at most once per header and adds one to its
        /// HitCount on every call. The counter lives on the range object itself, so when that
        /// object also sits in another token, as section-one ranges do, both tokens see the new
        /// count.
        /// </summary>
        private static void InsertNewRangeOrUpdateHitCount(IInternalSearchManager parseEngine, IComplexToken target, int headId, IHitConnectorRange hitrange)
        {
            if (!target.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
            {
                target.RangesByRangeGroupingThenHeaders.Add(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
            }
            if (!target.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].TryGetValue(headId, out var headrange))
            {
                headrange = new List<IHitConnectorRange>();
                target.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Add(headId, headrange);
            }
            if (!headrange.Contains(hitrange))
            {
                headrange.Add(hitrange);
            }
            ++hitrange.HitCount;
        }
        #endregion

        #region Scoring

        /// <summary>
        /// Inverse document frequency from the number of headers with hits. Example: 1000 documents
        /// and 9 hit headers give 1 + log10(1000 / 10) = 3. Hit counts near the total push it
        /// toward or below 1.
        /// </summary>
        private static double CalculateIdf(int hitDocCount, int docCount)
        {
            return 1.0 + Math.Log10(docCount / Convert.ToDouble(hitDocCount + 1));
        }

        private static double GetTermScore(int hitInDoc, int docWordCount, int hitDocCount, int docCount, int boost)
        {
            return GetTermScore(hitInDoc, docWordCount, CalculateIdf(hitDocCount, docCount), boost);
        }

        /// <summary>
        /// Square root of the hit density, times idf squared, times boost. Example: 4 hits in 100
        /// words with idf 3 and boost 1 give 0.2 × 9 = 1.8.
        /// </summary>
        private static double GetTermScore(int hitInDoc, int docWordCount, double idf, int boost)
        {
            return Math.Sqrt(hitInDoc / Convert.ToDouble(docWordCount)) * Math.Pow(idf, 2) * boost;
        }

        /// <summary>
        /// Divides by the square root of the field length. Example: the 1.8 above with a field
        /// length of 4 becomes 0.9.
        /// </summary>
        private static double GetTermScore(int hitInDoc, int docWordCount, double idf, int boost, int fieldlen)
        {
            var fieldLenNorm = 1.0f / Math.Sqrt(fieldlen);
            return GetTermScore(hitInDoc, docWordCount, idf, boost) * fieldLenNorm;
        }

        private static double GetTermScore(int hitInDoc, int docWordCount, int hitDocCount, int docCount, int boost, int fieldlen)
        {
            return GetTermScore(hitInDoc, docWordCount, CalculateIdf(hitDocCount, docCount), boost, fieldlen);
        }

        /// <summary>
        /// Scores every header the token has ranges for under RangeId and stores the score with its
        /// hit count through SetHeaderScore. Fielded scoring takes hits from the ranges' HitCount
        /// and field lengths from their spans plus ItemLength. Unfielded scoring counts raw
        /// occurrences of the token's terms and uses a field length of 1. A token with no group for
        /// RangeId is left unscored.
        /// </summary>
        private static void ScoreToken(IComplexToken token, IInternalSearchManager parseEngine, RALROZA.Interfaces.IBookClass book, int boost, bool fielded)
        {
            if (!token.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
            {
                return;
            }

            var sw = new Stopwatch();
            sw.Start();
            Dictionary<int, int> lastPositionWithinDoc = book.MetaContent.GetLastPositionWithinDocs(token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys);
            Dictionary<int, int> hitDocCounts;
            if (fielded)
            {
                hitDocCounts = token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ToDictionary(x => x.Key, y => y.Value.Sum(Z => Z.HitCount));
            }
            else
            {
                hitDocCounts = new Dictionary<int, int>();
                // The unfielded path counts occurrences in every header that GetTermToDocForTerms
                // returns for the token's terms, not only the headers the token has ranges for,
                // and records those positions on the token. hitDocCounts.Count, used for idf
                // below, is then the number of those headers.
                var rawHits = book.MetaContent.GetTermToDocForTerms(token.Terms);
                foreach (var g in rawHits.GroupBy(x => x.HeadId))
                {
                    token.AddPositionInHeader(g.Key, g.Select(x => x.Position));
                    hitDocCounts.Add(g.Key, g.Count());
                }
            }

            // idf is computed once for the token and shared by all of its headers.
            var idf = CalculateIdf(hitDocCounts.Count, book.MetaContent.EveryDoc.Count);
            // Headers are visited in spine order, and headers missing from HeaderToSpine sort by
            // their own id. The order matters because a range continuing into later headers moves
            // those headers' hits onto the first one, and each later header must be visited after
            // that move.
            foreach (int header in token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys.OrderBy(Header => book.MetaContent.HeaderToSpine.ContainsKey(Header) ? book.MetaContent.HeaderToSpine[Header] : Header))
            {
                if (hitDocCounts.ContainsKey(header))
                {
                    var hr = hitDocCounts[header];
                    // A header with no remaining hits, or with no last position, is skipped and
                    // gets no score.
                    if (hr != 0 && lastPositionWithinDoc.ContainsKey(header))
                    {
                        // docLength is the header's word count; a last position of 99 gives 100.
                        var docLength = lastPositionWithinDoc[header] + 1;

                        var fieldLen = 1;
                        int words = 1;
                        if (fielded)
                        {
                            // Each range that does not start at AbsoluteStart assigns fieldLen
                            // afresh, so the value scored is the one from the last such range in
                            // the list. Ranges starting at AbsoluteStart are left out here,
                            // because they are counted from the header where their item begins.
                            foreach (var item in token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][header])
                            {
                                int startPos = item.Start.TermIndex;
                                int endPos = item.End.TermIndex;
                                if (startPos != Position.AbsoluteStart.TermIndex)
                                {
                                    if (endPos != Position.AbsoluteEnd.TermIndex)
                                    {
                                        // Example: a range from word 10 to 14 with ItemLength 3
                                        // gives fieldLen 5 + 3 = 8.
                                        fieldLen = (endPos - startPos + 1) + item.ItemLength;
                                    }
                                    else
                                    {
                                        // An open-ended range covers the rest of this header, and
                                        // the loop then follows the same ItemId into the next
                                        // headers in spine order. Example: start 80 in a header of
                                        // 100 words gives 20 plus ItemLength. A next header with
                                        // last position 49, whose piece runs from AbsoluteStart to
                                        // 30 with HitCount 2, adds 31 to fieldLen and 50 to
                                        // docLength, and moves its 2 hits onto this header; its
                                        // end of 30 stops the walk.
                                        fieldLen = (docLength - startPos) + item.ItemLength;
                                        var outId = item.ItemId;
                                        var innerHeader = header;
                                        while (endPos == Position.AbsoluteEnd.TermIndex)
                                        {
                                            // The walk stops as soon as the next header is not in
                                            // the spine, has no ranges, has no last position or
                                            // hit count, or holds no piece with the same ItemId.
                                            if (!book.MetaContent.HeaderToSpine.ContainsKey(innerHeader))
                                                break;
                                            var nextSpine = book.MetaContent.HeaderToSpine[innerHeader] + 1;
                                            if (!book.MetaContent.SpineToHeader.ContainsKey(nextSpine))
                                                break;
                                            var innerHeader2 = book.MetaContent.SpineToHeader[nextSpine];
                                            if (!token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(innerHeader2))
                                                break;
                                            var sectionRanges2 = token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][innerHeader2];
                                            if (!lastPositionWithinDoc.ContainsKey(innerHeader2))
                                                break;
                                            var docLength2 = lastPositionWithinDoc[innerHeader2];
                                            if (!hitDocCounts.ContainsKey(innerHeader2))
                                                break;
                                            var matches = false;
                                            foreach (var nextRange in sectionRanges2)
                                            {
                                                if (nextRange.ItemId == outId)
                                                {
                                                    int startPos2 = nextRange.Start.TermIndex;
                                                    int endPos2 = nextRange.End.TermIndex;
                                                    endPos = endPos2;
                                                    if (startPos2 == Position.AbsoluteStart.TermIndex)
                                                        startPos2 = 0;
                                                    // A piece that is itself open-ended counts up to its
                                                    // header's last position, so its span is the whole
                                                    // header and the walk goes on to the next one.
                                                    if (endPos2 == Position.AbsoluteEnd.TermIndex)
                                                        endPos2 = docLength2;
                                                    fieldLen += (endPos2 - startPos2 + 1) + nextRange.ItemLength;
                                                    docLength += docLength2 + 1;
                                                    ++words;
                                                    hr += nextRange.HitCount;
                                                    hitDocCounts[header] = hr;
                                                    hitDocCounts[innerHeader2] -= nextRange.HitCount;
                                                    matches = true;
                                                    break;
                                                }
                                            }
                                            if (!matches)
                                                break;
                                            innerHeader = innerHeader2;
                                        }
                                    }
                                }
                            }
                        }
                        double termScore = 0;
                        // Any non-positive factor leaves the score at 0, so no zero length reaches
                        // a division; the hit count is still stored.
                        if (fieldLen > 0 && docLength > 0 && hr > 0 && boost > 0)
                            termScore = GetTermScore(hr, docLength, idf, boost, fieldLen);
                        token.SetHeaderScore(header, termScore, hr);
                    }
                }
            }

            // After fielded scoring, HitCount and ItemLength of every range are reset to 0. These
            // range objects may also be held by section one, so the next section-two resolution
            // counts from zero.
            if (fielded)
            {
                foreach (var range in token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Values)
                {
                    foreach (var i in range)
                    {
                        i.HitCount = 0;
                        i.ItemLength = 0;
                    }
                }
            }


            sw.Stop();
            parseEngine.Logger.InfoFormat("Completed token scoring. Took {0} ms", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Gives every header under RangeId the same score and a hit count of 1; the token must
        /// have a group for RangeId.
        /// </summary>
        private static void ScoreTokenDefaultScore(IComplexToken token, IInternalSearchManager parseEngine, double defaultScore)
        {
            foreach (var header in token.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys)
            {
                token.SetHeaderScore(header, defaultScore, 1);
            }
        }

        #endregion

        #region ApplyRange

        /// <summary>
        /// Seeds a Toc-field token with the highlights related to its terms. Only headers in
        /// tocFilter are kept, and each highlight becomes a range with its own ItemId, Start and
        /// End under that header.
        /// </summary>
        internal static void ResolveField(IInternalSearchManager parseEngine, IComplexToken currentToken, HashSet<int> tocFilter)
        {
            var headerHighlights = parseEngine.Book.MetaContent.GetRelatedHighlights(currentToken.Terms).Where(x => tocFilter.Contains(x.Key));
            foreach (var headerHighlight in headerHighlights)
            {
                var header = headerHighlight.Key;
                foreach (var highlightInHeader in headerHighlight.Value)
                {
                    InsertNewRange(parseEngine, currentToken, highlightInHeader.ItemId, header, highlightInHeader.Start, highlightInHeader.End);
                }
            }
        }

        /// <summary>
        /// Counts section-two term hits inside section one's ranges. Each occurrence within
        /// tocFilter is tested against the section-one ranges of its header using the same
        /// inclusive or open-ended test as the other resolvers. The position is recorded for each
        /// range that contains it.
        /// </summary>
        internal static void ResolveFieldTerm(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, HashSet<int> tocFilter, bool generateRanges)
        {
            var allWordOccurences = parseEngine.Book.MetaContent.GetAllDocOccurencesWithin(tokenToBeResolved.Terms, tocFilter);
            var docId = 0;
            var sectionRanges = new List<IHitConnectorRange>();
            foreach (var t in allWordOccurences)
            {
                // Occurrences in headers where section one found nothing are ignored; section one
                // must hold a group for RangeId.
                if (sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(t.HeadId))
                {
                    if (t.HeadId != docId)
                    {
                        docId = t.HeadId;
                        // prevent enum change
                        sectionRanges = sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][docId].ToList();
                    }

                    for (var i = sectionRanges.Count - 1; i >= 0; --i)
                    {
                        if (t.Position >= sectionRanges[i].Start.TermIndex
                            && (t.Position <= sectionRanges[i].End.TermIndex || sectionRanges[i].End.TermIndex == Position.AbsoluteEnd.TermIndex))
                        {
                            // Without generateRanges the range is not listed on tokenToBeResolved,
                            // but its HitCount and the position are still recorded.
                            if (generateRanges)
                            {
                                if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
                                    tokenToBeResolved.RangesByRangeGroupingThenHeaders.Add(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
                                if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(docId))
                                    tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Add(docId, new List<IHitConnectorRange>());
                                if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][docId].Contains(sectionRanges[i]))
                                    tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][docId].Add(sectionRanges[i]);
                            }
                            // HitCount rises on the section-one range object itself, so a later
                            // ScoreToken on either token sees it.
                            ++sectionRanges[i].HitCount;
                            tokenToBeResolved.AddPositionInHeader(docId, t.Position);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same two steps as ResolveHighlightPhrase, for Toc fields. Phrase ranges that lie inside
        /// a section-one range in a shared header survive together with that section-one range.
        /// Score data is then rebuilt for the surviving headers, combining the two scores when both
        /// tokens scored a header and taking whichever exists otherwise.
        /// </summary>
        internal static void ResolveFieldPhrase(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, HashSet<int> tocFilter)
        {
            #region headersfix
            HashSet<int> headersWithinSectionTwo = new HashSet<int>();
            foreach (Dictionary<int, List<IHitConnectorRange>> g in sectionOneResolution.RangesByRangeGroupingThenHeaders.Values)
            {
                headersWithinSectionTwo.UnionWith(g.Keys);
            }
            HashSet<int> headersWithinSectionOne = new HashSet<int>();
            foreach (Dictionary<int, List<IHitConnectorRange>> g in tokenToBeResolved.RangesByRangeGroupingThenHeaders.Values)
            {
                headersWithinSectionOne.UnionWith(g.Keys);
            }
            headersWithinSectionOne.IntersectWith(headersWithinSectionTwo);
            #endregion
            Dictionary<int, Dictionary<int, List<IHitConnectorRange>>> newGroupToHeaderToRange = new Dictionary<int, Dictionary<int, List<IHitConnectorRange>>>();
            foreach (var rangeGroup in sectionOneResolution.RangesByRangeGroupingThenHeaders.Keys)
            {
                foreach (var header in sectionOneResolution.RangesByRangeGroupingThenHeaders[rangeGroup].Keys)
                {
                    if (headersWithinSectionOne.Contains(header))
                    {
                        foreach (IHitConnectorRange hr1 in sectionOneResolution.RangesByRangeGroupingThenHeaders[rangeGroup][header])
                        {
                            if (tokenToBeResolved.RangesByRangeGroupingThenHeaders.ContainsKey(rangeGroup))
                            {
                                foreach (IHitConnectorRange hr2 in tokenToBeResolved.RangesByRangeGroupingThenHeaders[rangeGroup][header])
                                {
                                    if (hr2.Start.TermIndex >= hr1.Start.TermIndex && hr2.End.TermIndex <= hr1.End.TermIndex)
                                    {
                                        if (!newGroupToHeaderToRange.ContainsKey(rangeGroup))
                                        {
                                            newGroupToHeaderToRange.Add(rangeGroup, new Dictionary<int, List<IHitConnectorRange>>());
                                        }
                                        if (!newGroupToHeaderToRange[rangeGroup].ContainsKey(header))
                                            newGroupToHeaderToRange[rangeGroup].Add(header, new List<IHitConnectorRange>());

                                        if (newGroupToHeaderToRange[rangeGroup][header] == null)
                                        {
                                            newGroupToHeaderToRange[rangeGroup][header] = new List<IHitConnectorRange>();
                                        }
                                        newGroupToHeaderToRange[rangeGroup][header].Add(hr1);
                                        newGroupToHeaderToRange[rangeGroup][header].Add(hr2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            tokenToBeResolved.RangesByRangeGroupingThenHeaders = newGroupToHeaderToRange;
            Dictionary<int, IScoreData> sdh = new Dictionary<int, IScoreData>();
            HashSet<int> headers = new HashSet<int>();
            foreach (int rangeType in tokenToBeResolved.RangesByRangeGroupingThenHeaders.Keys)
            {
                headers.UnionWith(tokenToBeResolved.RangesByRangeGroupingThenHeaders[rangeType].Keys);
            }
            ComplexToken c = new ComplexToken();
            foreach (int header in headers)
            {
                bool r2contains = tokenToBeResolved.ScoreDataByHeader.ContainsKey(header);
                bool r1contains = sectionOneResolution.ScoreDataByHeader.ContainsKey(header);
                if (r2contains && r1contains)
                {
                    sdh.Add(header, c.CombineScore(tokenToBeResolved.ScoreDataByHeader[header], sectionOneResolution.ScoreDataByHeader[header]));
                }
                else if (r2contains)
                {
                    sdh.Add(header, tokenToBeResolved.ScoreDataByHeader[header]);
                }
                else if (r1contains)
                {
                    sdh.Add(header, sectionOneResolution.ScoreDataByHeader[header]);
                }
            }
            tokenToBeResolved.ScoreDataByHeader = sdh;
        }

        #endregion

        #region Notes

        /// <summary>
        /// Seeds a note token with one HitRange per note that ResolveDocNoteRelationships returns
        /// for its terms within tocFilter. The range is built from AnchorTerm and 0 for both ends,
        /// is filed under the note's DocumentId header, and has the annotation id as its ItemId.
        /// </summary>
        public static void ResolveNote(IInternalSearchManager parseEngine, ComplexToken currentToken, HashSet<int> tocFilter)
        {
            var metaUserContentDocOccurences = parseEngine.Book.MetaUserContent.ResolveDocNoteRelationships(currentToken.Terms, tocFilter);

            foreach (var metaUserContent in metaUserContentDocOccurences)
            {
                InsertNewRange(parseEngine, currentToken, metaUserContent.DocumentId, new HitRange(metaUserContent.AnchorTerm, 0, metaUserContent.AnchorTerm, 0) { ItemId = metaUserContent.AnnotationId });
            }
        }

        /// <summary>
        /// Counts section-two term hits in note content. Notes are requested for headers that have
        /// section-one ranges and are in tocFilter, and each note is checked against the
        /// section-one ranges of its document. A range containing the note's anchor term is listed
        /// once on tokenToBeResolved, gets ItemLength set to the note's length, and is credited
        /// with the note positions whose term id is related.
        /// </summary>
        public static void ResolveNoteTerm(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, HashSet<int> tocFilter, bool generateRanges)
        {
            var headers = new HashSet<int>(sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys);
            headers.IntersectWith(tocFilter);
            var metaNoteDocOccurences = parseEngine.Book.MetaUserContent.GetAllNoteDocOccurences(sectionOneResolution.Terms, tokenToBeResolved.Terms, headers);
            var docId = 0;
            var sectionRanges = new List<IHitConnectorRange>();
            foreach (var n in metaNoteDocOccurences)
            {
                if (n.DocumentId != docId)
                {
                    docId = n.DocumentId;
                    sectionRanges = sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][docId].ToList();
                }

                for (var i = sectionRanges.Count - 1; i >= 0; --i)
                {
                    // A note counts for a range when its anchor term lies inside it; a range
                    // ending at AbsoluteEnd is open to the end of the header.
                    if (n.AnchorTerm >= sectionRanges[i].Start.TermIndex
                        && (n.AnchorTerm <= sectionRanges[i].End.TermIndex || sectionRanges[i].End.TermIndex == Position.AbsoluteEnd.TermIndex))
                    {
                        if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
                            tokenToBeResolved.RangesByRangeGroupingThenHeaders.Add(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
                        if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(docId))
                            tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Add(docId, new List<IHitConnectorRange>());
                        if (!tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][docId].Contains(sectionRanges[i]))
                            tokenToBeResolved.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][docId].Add(sectionRanges[i]);
                        var positionsRelated = new List<int>();
                        for (int j = 0; j < n.Content.Length; ++j)
                        {
                            if (tokenToBeResolved.RelatedTermsForRangeGrouping[parseEngine.RangeId].ContainsKey(n.Content[j]))
                                positionsRelated.Add(j);
                        }
                        //We set the whole item length here since we are referring to the full comment
                        sectionRanges[i].ItemLength = n.Content.Length;
                        sectionRanges[i].HitCount += positionsRelated.Count;
                        // The note is recorded once per range that contains its anchor, together
                        // with the content positions that matched.
                        tokenToBeResolved.AddNoteInHeader(docId, n.AnnotationId, n.AnchorTerm, n.Content, positionsRelated);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a phrase inside note content, limited to headers that section one found and
        /// tocFilter allows, with the words required to be adjacent. The result is merged into
        /// tokenToBeResolved.
        /// </summary>
        internal static void ResolveNotePhrase(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, IComplexToken tokenToBeResolved, List<ComplexToken> tokens, HashSet<int> tocFilter)
        {
            var action = new KeyValuePair<IComplexToken, TOKENTYPE>();
            int formattedPosition = 0;
            var filter = new HashSet<int>(sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Keys);
            filter.IntersectWith(tocFilter);
            NotePhraseResolution(parseEngine, sectionOneResolution, ref action, tokens, formattedPosition, filter);
            tokenToBeResolved.MergeWith(action.Key, parseEngine.Book);
        }

        /// <summary>
        /// Same phrase matcher as SubmissionPhraseResolution, run over note content instead. Each
        /// note's content positions become TermToNote occurrences keyed by annotation id, so a
        /// phrase never spans two notes. Notes are requested with section one's terms as well as
        /// the phrase's, within filter.
        /// </summary>
        private static void NotePhraseResolution(IInternalSearchManager parseEngine, IComplexToken sectionOneResolution, ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, List<ComplexToken> tokens, int range, HashSet<int> filter)
        {
            var TermSets = new List<HashSet<int>>();
            var AllTerms = new Dictionary<int, string>();
            var currentToken = new ComplexToken();
            var nextIndex = 1;
            currentToken.RelatedTermsForRangeGrouping.Add(parseEngine.RangeId, AllTerms);

            while (nextIndex < tokens.Count())
            {
                var current = tokens[nextIndex++];
                if ((current.ParseState & ParseResult.TERM) == ParseResult.TERM)
                {
                    if (current.ParseState.HasFlag(ParseResult.FalseTerm))
                    {
                        break;
                    }
                    else if (current.ParseState.HasFlag(ParseResult.ResolveWildCardFromLeft))
                    {
                        current.Terms.Add(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].First().Key);
                    }
                    else
                    {
                        current.Terms.UnionWith(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].Keys);
                    }
                    TermSets.Add(new HashSet<int>(current.Terms));
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }
                else
                {
                    if (current.ParseState == (ParseResult)0x400000000000)
                    {
                        break;
                    }
                    TermSets.Last().UnionWith(current.Terms);
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }

                if (nextIndex < tokens.Count() && (tokens[nextIndex].ParseState & (ParseResult)0x100000000000) == (ParseResult)0x100000000000)
                {
                    ++nextIndex;
                }
            }

            var metaUserContentDocOccurences = parseEngine.Book.MetaUserContent.GetAllNoteDocOccurences(sectionOneResolution.Terms, currentToken.Terms, filter);

            var AllTermsForPhrase = new List<ITermToDoc>();
            foreach (var metaUserContent in metaUserContentDocOccurences)
            {
                for (int i = 0; i < metaUserContent.Content.Length; ++i)
                {
                    AllTermsForPhrase.Add(new TermToNote(metaUserContent.AnnotationId, metaUserContent.Content[i], i));
                }
            }

            var CurrentMatches = new ArrayList();
            var FinishedMatches = new ArrayList();
            foreach (var occurrence in AllTermsForPhrase)
            {
                for (var i = CurrentMatches.Count - 1; i >= 0; --i)
                {
                    var match = (PartialMatchRev)CurrentMatches[i];
                    var distance = occurrence.Position - match.endPosition.TermIndex - 1;
                    if (distance > range || occurrence.HeadId != match.endHeadID)
                    {
                        CurrentMatches.RemoveAt(i);
                        continue;
                    }

                    if (TermSets[match.containedObjects.Count].Contains(occurrence.TermId))
                    {
                        match.containedObjects.Add(match.containedObjects.Count);
                        match.endHeadID = occurrence.HeadId;
                        match.endPosition.TermIndex = occurrence.Position;
                        match.endPosition.TermCharacterIndex = AllTerms[occurrence.TermId].Length;
                        if (match.proxPositionInHeadID.ContainsKey(occurrence.HeadId))
                        {
                            if (match.proxPositionInHeadID[occurrence.HeadId] == null)
                                match.proxPositionInHeadID[occurrence.HeadId] = new HashSet<int>();
                            match.proxPositionInHeadID[occurrence.HeadId].Add(occurrence.Position);
                        }
                        else
                            match.proxPositionInHeadID.Add(occurrence.HeadId, new HashSet<int>() { occurrence.Position });
                        if (match.containedObjects.Count == TermSets.Count)
                        {
                            CurrentMatches.RemoveAt(i);

                            if (FinishedMatches.Count > 0)
                            {
                                var lastMatch = (PartialMatchRev)FinishedMatches[FinishedMatches.Count - 1];
                                if (lastMatch.endHeadID == match.startHeadID && lastMatch.endPosition.TermIndex >= match.startPosition.TermIndex)
                                {
                                    lastMatch.endHeadID = match.endHeadID;
                                    lastMatch.endPosition = match.endPosition;
                                    foreach (var key in match.proxPositionInHeadID.Keys)
                                    {
                                        if (lastMatch.proxPositionInHeadID.ContainsKey(key))
                                        {
                                            lastMatch.proxPositionInHeadID[key].UnionWith(match.proxPositionInHeadID[key]);
                                        }
                                        else
                                        {
                                            lastMatch.proxPositionInHeadID.Add(key, match.proxPositionInHeadID[key]);
                                        }
                                    }
                                    continue;
                                }
                                else
                                {
                                    FinishedMatches.Add(match);
                                }
                            }
                            else
                            {
                                FinishedMatches.Add(match);
                            }
                        }
                    }
                }

                if (TermSets[0].Contains(occurrence.TermId))
                {
                    CurrentMatches.Add(new PartialMatchRev(occurrence.HeadId, occurrence.HeadId, new Position(occurrence.Position, 0), new Position(occurrence.Position, AllTerms[occurrence.TermId].Length), false));
                    (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).containedObjects.Add(0);
                    if (!(CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.ContainsKey(occurrence.HeadId))
                        (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.Add(occurrence.HeadId, new HashSet<int>() { occurrence.Position });
                }
            }

            var dh = 0;
            var tempShared = new List<IHitConnectorRange>();
            // Each finished match carries an annotation id in startHeadID, and the note found for
            // it supplies the document whose section-one ranges are credited. Every section-one
            // range of that document is taken, whatever its span, and the note is recorded once
            // per range.
            foreach (PartialMatchRev match in FinishedMatches)
            {
                // First finds the note in every case, because startHeadID was taken from an
                // occurrence built from one of these notes.
                var metaUserContent = metaUserContentDocOccurences.First(x => x.AnnotationId == match.startHeadID);
                if (metaUserContent.DocumentId != dh)
                {
                    dh = metaUserContent.DocumentId;
                    tempShared = sectionOneResolution.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][dh].ToList();
                }
                for (var i = tempShared.Count - 1; i >= 0; --i)
                {
                    if (!currentToken.RangesByRangeGroupingThenHeaders.ContainsKey(parseEngine.RangeId))
                        currentToken.RangesByRangeGroupingThenHeaders.Add(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
                    if (!currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].ContainsKey(dh))
                        currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId].Add(dh, new List<IHitConnectorRange>());
                    if (!currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][dh].Contains(tempShared[i]))
                        currentToken.RangesByRangeGroupingThenHeaders[parseEngine.RangeId][dh].Add(tempShared[i]);
                    var positionsRelated = new List<int>();
                    for (int j = 0; j < metaUserContent.Content.Length; ++j)
                    {
                        if (currentToken.RelatedTermsForRangeGrouping[parseEngine.RangeId].ContainsKey(metaUserContent.Content[j]))
                            positionsRelated.Add(j);
                    }
                    //We set the whole item length here since we are referring to the full comment
                    tempShared[i].ItemLength = metaUserContent.Content.Length;
                    tempShared[i].HitCount += positionsRelated.Count;
                    currentToken.AddNoteInHeader(metaUserContent.DocumentId, metaUserContent.AnnotationId, metaUserContent.AnchorTerm, metaUserContent.Content, positionsRelated);
                }
            }
            if (currentAction.Equals(default(KeyValuePair<IComplexToken, TOKENTYPE>)))
            {
                currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentToken, TOKENTYPE.INTERSECT);
                return;
            }
            resolve(ref currentAction, currentToken, parseEngine.Book);
            currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentAction.Key, TOKENTYPE.INTERSECT);
        }

        #endregion

        /// <summary>
        /// ITermToDoc adapter that lets submission content go through the phrase matcher: HeadId
        /// holds the submission id and Position holds the index within the content. Dispose and the
        /// finalizer do no work, because Dispose(bool) is empty.
        /// </summary>
        class TermToSubmission : ITermToDoc
        {
            public TermToSubmission(int headId, int termId, int position)
            {
                HeadId = headId;
                TermId = termId;
                Position = position;
            }
            public void Dispose()
            {
                Dispose(true);
            }

            ~TermToSubmission()
            {
                Dispose(false);
            }

            protected virtual void Dispose(bool disposing)
            {
            }

            public int Id { get; set; }

            public int HeadId { get; set; }

            public int TermId { get; set; }

            public int Position { get; set; }
        }

        /// <summary>
        /// ITermToDoc adapter for note content: HeadId holds the annotation id and Position holds
        /// the index within the note's content. As with TermToSubmission, disposing does no work.
        /// </summary>
        class TermToNote : ITermToDoc
        {
            public TermToNote(int headId, int termId, int position)
            {
                HeadId = headId;
                TermId = termId;
                Position = position;
            }
            public void Dispose()
            {
                Dispose(true);
            }

            ~TermToNote()
            {
                Dispose(false);
            }

            protected virtual void Dispose(bool disposing)
            {
            }

            public int Id { get; set; }

            public int HeadId { get; set; }

            public int TermId { get; set; }

            public int Position { get; set; }
        }

        /// <summary>
        /// Reads the distance header the same way as OrderedProx and passes the remaining tokens to
        /// ProxResolution.
        /// </summary>
        private static void Prox(ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, IInternalSearchManager parseEngine, List<ComplexToken> tokens, ref int formattedPosition, HashSet<int> filter, bool generateRanges)
        {
            ++formattedPosition; //Open Quote
            ++formattedPosition; //Open ZERO
            var Range = int.Parse(tokens[formattedPosition++].QueryTokens[0].Token);
            ++formattedPosition; //Close SQUARE

            ProxResolution(ref currentAction, parseEngine, tokens, ref formattedPosition, Range, filter, generateRanges);
        }

        /// <summary>
        /// Reads the distance header like CommunityOrderedProx, then resolves an ordered match over
        /// the book text rather than over submissions.
        /// </summary>
        private static void OrderedProx(ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, IInternalSearchManager parseEngine, List<ComplexToken> tokens, ref int formattedPosition, HashSet<int> filter, bool generateRanges)
        {
            ++formattedPosition; //Open Quote
            ++formattedPosition; //Open ZERO
            var Range = int.Parse(tokens[formattedPosition++].QueryTokens[0].Token);
            ++formattedPosition; //Close SQUARE

            OrderedProxResolution(ref currentAction, tokens, parseEngine, ref formattedPosition, Range, filter, generateRanges);
        }

        // This method resolves queries in the form of "[ x y z ]0"
        // It allows the strings to occurr in any order but in the set range
        // Each term does not have to be in the same header, though it will still count the hits
        private static void ProxResolution(ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, IInternalSearchManager parseEngine, List<ComplexToken> tokens, ref int formattedPosition, int range, HashSet<int> filter, bool generateRanges)
        {
            // Collects one slot per term token until the closing bracket token, then walks every
            // occurrence of those ids in the book. A match here may cross headers and may fill its
            // slots in any order. A match starts only in a header that is in filter. A match
            // started in a header whose SpineId is 0 is dropped once an occurrence from another
            // header arrives. Finished matches become ranges, split per header when they cross
            // headers.
            var TermSets = new List<HashSet<int>>();
            var AllTerms = new Dictionary<int, string>();
            var RelatedTermsForSort = new Dictionary<int, IExtendedHeader>();
            var currentToken = new ComplexToken();
            currentToken.RelatedTermsForRangeGrouping.Add(parseEngine.RangeId, AllTerms);

            while (formattedPosition < tokens.Count())
            {
                var current = tokens[formattedPosition++];
                if ((current.ParseState & ParseResult.TERM) == ParseResult.TERM)
                {
                    // 0x8001 is the parse state that ConvertPhraseToProx gives the closing "]"
                    // token, so reaching it ends term collection.
                    if (current.ParseState == (ParseResult)0x8001)
                    {
                        break;
                    }
                    else if (current.ParseState.HasFlag(ParseResult.ResolveWildCardFromLeft))
                    {
                        current.Terms.Add(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].First().Key);
                    }
                    else
                    {
                        current.Terms.UnionWith(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].Keys);
                    }
                    TermSets.Add(new HashSet<int>(current.Terms));
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }
                else
                {
                    if (current.ParseState == (ParseResult)0x400000000000)
                    {
                        break;
                    }
                    TermSets.Last().UnionWith(current.Terms);
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }

                if (formattedPosition < tokens.Count() && (tokens[formattedPosition].ParseState & (ParseResult)0x100000000000) == (ParseResult)0x100000000000)
                {
                    ++formattedPosition;
                }
            }


            // No header filter is passed here; filter only limits where a match may start.
            var docOccurences = parseEngine.Book.MetaContent.GetAllDocOccurences(currentToken.Terms);
            var lastPositions = parseEngine.Book.MetaContent.AllLastDocPositions;
            var CurrentMatches = new ArrayList();
            var FinishedMatches = new ArrayList();
            // An exception anywhere in the matching loop is written to the console and ends the
            // loop. Matches finished before it still become ranges below.
            try
            {
                foreach (var occurence in docOccurences)
                {
                    for (var i = CurrentMatches.Count - 1; i >= 0; --i)
                    {
                        var match = (PartialMatchRev)CurrentMatches[i];

                        var distance = 0;
                        if (occurence.HeadId == match.endHeadID)
                            distance = occurence.Position - match.endPosition.TermIndex - 1;
                        else if (!match.IsPopupMember)
                        {
                            // For an occurrence in a later section, the distance counts the rest
                            // of the match's section plus the offset into the new one. Example:
                            // the match ends at 95 in a section whose last position is 99, and the
                            // occurrence is at 2. That gives 2 + 99 - 95 = 6.
                            distance = (occurence.Position + lastPositions[match.endHeadID]) - match.endPosition.TermIndex;
                        }
                        else
                        {
                            CurrentMatches.RemoveAt(i);
                            continue;
                        }

                        // Walks the spine from the match's end header to the occurrence's header,
                        // adding the full length of every header strictly between them. Example:
                        // the match ends at 95 in a header whose last position is 99, a header
                        // with last position 49 lies between, and the occurrence is at 2. The gap
                        // is 2 + 99 − 95 = 6, plus 50, giving 56. The walk expects the
                        // occurrence's header to come later in the spine.
                        var start = match.endHeadID;
                        while (start != occurence.HeadId)
                        {
                            start = parseEngine.Book.MetaContent.SpineToHeader[parseEngine.Book.MetaContent.HeaderToSpine[start] + 1];
                            if (start != occurence.HeadId && lastPositions.ContainsKey(start))
                                distance += lastPositions[start] + 1;
                        }

                        if (distance > range)
                        {
                            CurrentMatches.RemoveAt(i);
                            continue;
                        }

                        // Unordered filling: the occurrence takes the first unfilled slot whose
                        // set holds its term id. If no slot fits, the match stays open unchanged,
                        // and the occurrence may still start a new match below.
                        int TermSetCtr;
                        for (TermSetCtr = 0; TermSetCtr < TermSets.Count; ++TermSetCtr)
                        {
                            if (match.containedObjects.Contains(TermSetCtr))
                                continue;
                            if (TermSets[TermSetCtr].Contains(occurence.TermId))
                                break;
                        }
                        if (TermSetCtr == TermSets.Count)
                            continue;
                        match.containedObjects.Add(TermSetCtr);
                        match.endHeadID = occurence.HeadId;
                        match.endPosition.TermIndex = occurence.Position;
                        match.endPosition.TermCharacterIndex = AllTerms[occurence.TermId].Length;
                        if (match.proxPositionInHeadID.ContainsKey(occurence.HeadId))
                        {
                            if (match.proxPositionInHeadID[occurence.HeadId] == null)
                                match.proxPositionInHeadID[occurence.HeadId] = new HashSet<int>();
                            match.proxPositionInHeadID[occurence.HeadId].Add(occurence.Position);
                        }
                        else
                            match.proxPositionInHeadID.Add(occurence.HeadId, new HashSet<int>() { occurence.Position });
                        // A completed match is merged into the last finished one through
                        // MergeOverlappingMatches when they overlap in spine order, and appended
                        // otherwise.
                        if (match.containedObjects.Count == TermSets.Count)
                        {
                            CurrentMatches.RemoveAt(i);
                            if (FinishedMatches.Count > 0)
                            {
                                var lastMatch = (PartialMatchRev)FinishedMatches[FinishedMatches.Count - 1];
                                if (!MergeOverlappingMatches(parseEngine, match, ref lastMatch))
                                    FinishedMatches.Add(match);
                            }
                            else
                            {
                                FinishedMatches.Add(match);
                            }
                        }
                    }

                    // A new match may start at an occurrence of a term from any slot, and that
                    // slot is recorded as filled.
                    var ProxTermIdx = 0;
                    for (; ProxTermIdx < TermSets.Count; ++ProxTermIdx)
                    {
                        if (TermSets[ProxTermIdx].Contains(occurence.TermId))
                            break;
                    }
                    if (ProxTermIdx == TermSets.Count)
                    {
                        continue;
                    }

                    if (!filter.Contains(occurence.HeadId))
                        continue;

                    // Each header is fetched once and cached in RelatedTermsForSort. Only its
                    // SpineId is read, and a SpineId of 0 sets the flag that keeps the match from
                    // leaving its header.
                    if (!RelatedTermsForSort.ContainsKey(occurence.HeadId))
                        RelatedTermsForSort.Add(occurence.HeadId, parseEngine.Book.MetaContent.GetHeader(occurence.HeadId));

                    CurrentMatches.Add(new PartialMatchRev(occurence.HeadId, occurence.HeadId, new Position(occurence.Position, 0), new Position(occurence.Position, AllTerms[occurence.TermId].Length), RelatedTermsForSort[occurence.HeadId].SpineId == 0));
                    (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).containedObjects.Add(ProxTermIdx);
                    if (!(CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.ContainsKey(occurence.HeadId))
                        (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.Add(occurence.HeadId, new HashSet<int>() { occurence.Position });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            var popupid = 1;
            foreach (PartialMatchRev match in FinishedMatches)
            {
                foreach (var item in match.proxPositionInHeadID)
                {
                    if (generateRanges)
                        currentToken.AddPositionInHeader(item.Key, item.Value);
                    else
                        currentToken.HitDocs.Add(item.Key);
                }

                if (generateRanges)
                {
                    if (match.startHeadID == match.endHeadID)
                    {
                        InsertNewRange(parseEngine, currentToken, popupid,
                            match.endHeadID,
                            match.startPosition,
                            match.endPosition, (match.proxPositionInHeadID.ContainsKey(match.endHeadID) && match.proxPositionInHeadID[match.endHeadID] != null) ? match.proxPositionInHeadID[match.endHeadID].Count : 0);
                    }
                    else
                    {
                        // seekerId steps through SpineToHeader from the header after the start
                        // header. Every header it passes before the end header gets a range over
                        // its whole span, and the start and end headers get the partial pieces;
                        // all pieces carry the same popupid. Example: a match from word 90 of A to
                        // word 3 of C, with B between, gives A from 90 to AbsoluteEnd, B from
                        // AbsoluteStart to AbsoluteEnd, and C from AbsoluteStart to 3.
                        var seekerId = parseEngine.Book.MetaContent.SpineToHeader[parseEngine.Book.MetaContent.HeaderToSpine[match.startHeadID] + 1];
                        InsertNewRange(parseEngine, currentToken, popupid,
                            match.startHeadID,
                            match.startPosition,
                            Position.AbsoluteEnd, (match.proxPositionInHeadID.ContainsKey(match.startHeadID) && match.proxPositionInHeadID[match.startHeadID] != null) ? match.proxPositionInHeadID[match.startHeadID].Count : 0);
                        while (seekerId != match.endHeadID)
                        {
                            InsertNewRange(parseEngine, currentToken, popupid,
                                seekerId,
                                Position.AbsoluteStart,
                                Position.AbsoluteEnd, (match.proxPositionInHeadID.ContainsKey(seekerId) && match.proxPositionInHeadID[seekerId] != null) ? match.proxPositionInHeadID[seekerId].Count : 0);
                            seekerId = parseEngine.Book.MetaContent.SpineToHeader[parseEngine.Book.MetaContent.HeaderToSpine[seekerId] + 1];
                        }
                        InsertNewRange(parseEngine, currentToken, popupid,
                                match.endHeadID,
                                Position.AbsoluteStart,
                                match.endPosition, (match.proxPositionInHeadID.ContainsKey(match.endHeadID) && match.proxPositionInHeadID[match.endHeadID] != null) ? match.proxPositionInHeadID[match.endHeadID].Count : 0);
                    }
                }
                ++popupid;
            }
            if (currentAction.Equals(default(KeyValuePair<IComplexToken, TOKENTYPE>)))
            {
                currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentToken, TOKENTYPE.INTERSECT);
                return;
            }
            resolve(ref currentAction, currentToken, parseEngine.Book);
            currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentAction.Key, TOKENTYPE.INTERSECT);
        }

        // This method resolves queries in the form of "[ x y z ]0"
        // It ensures that the strings occurr adjacent to each other in that order
        // Each term does not have to be in the same header, though it will still count the hits
        private static void OrderedProxResolution(ref KeyValuePair<IComplexToken, TOKENTYPE> currentAction, List<ComplexToken> tokens, IInternalSearchManager parseEngine, ref int formattedPosition, int range, HashSet<int> filter, bool generateRanges)
        {
            // Ordered counterpart of ProxResolution. Slots must fill in order, and a match can
            // cross headers under the same gap rule. A match starts only at a first-slot term in a
            // header that is in filter. There is no exception handler here, so any exception
            // reaches the caller.
            var TermSets = new List<HashSet<int>>();
            var AllTerms = new Dictionary<int, string>();
            var RelatedTermsForSort = new Dictionary<int, IExtendedHeader>();
            var currentToken = new ComplexToken();
            currentToken.RelatedTermsForRangeGrouping.Add(parseEngine.RangeId, AllTerms);

            while (formattedPosition < tokens.Count())
            {
                var current = tokens[formattedPosition++];
                if ((current.ParseState & ParseResult.TERM) == ParseResult.TERM)
                {
                    // Collection stops at a FalseTerm or ZeroResult token.
                    if (current.ParseState.HasFlag(ParseResult.FalseTerm) || current.ParseState.HasFlag(ParseResult.ZeroResult))
                    {
                        break;
                    }
                    else if (current.ParseState.HasFlag(ParseResult.ResolveWildCardFromLeft))
                    {
                        current.Terms.Add(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].First().Key);
                    }
                    else
                    {
                        current.Terms.UnionWith(current.RelatedTermsForRangeGrouping[parseEngine.RangeId].Keys);
                    }
                    TermSets.Add(new HashSet<int>(current.Terms));
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }
                else
                {
                    if (current.ParseState == (ParseResult)0x400000000000)
                    {
                        break;
                    }
                    TermSets.Last().UnionWith(current.Terms);
                    foreach (var item in current.Terms)
                    {
                        if (!currentToken.Terms.Contains(item))
                        {
                            currentToken.Terms.Add(item);
                            AllTerms.Add(item, current.RelatedTermsForRangeGrouping[parseEngine.RangeId][item]);
                        }
                    }
                }

                if (formattedPosition < tokens.Count() && (tokens[formattedPosition].ParseState & (ParseResult)0x100000000000) == (ParseResult)0x100000000000)
                {
                    ++formattedPosition;
                }
            }


            var docOccurences = parseEngine.Book.MetaContent.GetAllDocOccurences(currentToken.Terms.ToArray());
            var lastPositions = parseEngine.Book.MetaContent.AllLastDocPositions;
            var CurrentMatches = new ArrayList();
            var FinishedMatches = new ArrayList();
            foreach (var occurence in docOccurences)
            {
                for (var i = CurrentMatches.Count - 1; i >= 0; --i)
                {
                    var match = (PartialMatchRev)CurrentMatches[i];

                    var distance = 0;
                    if (occurence.HeadId == match.endHeadID)
                        distance = occurence.Position - match.endPosition.TermIndex - 1;
                    else
                    {
                        // A match whose start header had SpineId 0 cannot continue into another
                        // header.
                        if (match.IsPopupMember)
                        {
                            CurrentMatches.RemoveAt(i);
                            continue;
                        }
                        distance = (occurence.Position + lastPositions[match.endHeadID]) - match.endPosition.TermIndex;
                    }

                    var start = match.endHeadID;
                    while (start != occurence.HeadId)
                    {
                        start = parseEngine.Book.MetaContent.SpineToHeader[parseEngine.Book.MetaContent.HeaderToSpine[start] + 1];
                        if (start != occurence.HeadId && lastPositions.ContainsKey(start))
                            distance += lastPositions[start] + 1;
                    }

                    // A match closes only when the gap exceeds range; an occurrence that does not
                    // fit the next slot leaves it open.
                    if (distance > range)
                    {
                        CurrentMatches.RemoveAt(i);
                    }
                    else if (TermSets[match.containedObjects.Count].Contains(occurence.TermId))
                    {
                        match.containedObjects.Add(match.containedObjects.Count);
                        match.endHeadID = occurence.HeadId;
                        match.endPosition.TermIndex = occurence.Position;
                        match.endPosition.TermCharacterIndex = AllTerms[occurence.TermId].Length;
                        if (match.proxPositionInHeadID.ContainsKey(occurence.HeadId))
                        {
                            if (match.proxPositionInHeadID[occurence.HeadId] == null)
                                match.proxPositionInHeadID[occurence.HeadId] = new HashSet<int>();
                            match.proxPositionInHeadID[occurence.HeadId].Add(occurence.Position);
                        }
                        else
                            match.proxPositionInHeadID.Add(occurence.HeadId, new HashSet<int>() { occurence.Position });
                        if (match.containedObjects.Count == TermSets.Count)
                        {
                            CurrentMatches.RemoveAt(i);
                            if (FinishedMatches.Count > 0)
                            {
                                var lastMatch = (PartialMatchRev)FinishedMatches[FinishedMatches.Count - 1];
                                if (!MergeOverlappingMatches(parseEngine, match, ref lastMatch))
                                {
                                    FinishedMatches.Add(match);
                                }
                            }
                            else
                            {
                                FinishedMatches.Add(match);
                            }
                        }
                    }
                }

                if (TermSets[0].Contains(occurence.TermId) && filter.Contains(occurence.HeadId))
                {
                    if (!RelatedTermsForSort.ContainsKey(occurence.HeadId))
                        RelatedTermsForSort.Add(occurence.HeadId, parseEngine.Book.MetaContent.GetHeader(occurence.HeadId));

                    CurrentMatches.Add(new PartialMatchRev(occurence.HeadId, occurence.HeadId, new Position(occurence.Position, 0), new Position(occurence.Position, AllTerms[occurence.TermId].Length), RelatedTermsForSort[occurence.HeadId].SpineId == 0));
                    (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).containedObjects.Add(0);
                    if (!(CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.ContainsKey(occurence.HeadId))
                        (CurrentMatches[CurrentMatches.Count - 1] as PartialMatchRev).proxPositionInHeadID.Add(occurence.HeadId, new HashSet<int>() { occurence.Position });
                }
            }

            var popupid = 1;
            foreach (PartialMatchRev match in FinishedMatches)
            {
                foreach (var item in match.proxPositionInHeadID)
                {
                    if (generateRanges)
                        currentToken.AddPositionInHeader(item.Key, item.Value);
                    else
                        currentToken.HitDocs.Add(item.Key);
                }

                if (generateRanges)
                {
                    if (match.startHeadID == match.endHeadID)
                    {
                        InsertNewRange(parseEngine, currentToken, popupid,
                            match.endHeadID,
                            match.startPosition,
                            match.endPosition, (match.proxPositionInHeadID.ContainsKey(match.endHeadID) && match.proxPositionInHeadID[match.endHeadID] != null) ? match.proxPositionInHeadID[match.endHeadID].Count : 0);
                    }
                    else
                    {
                        var seekerId = parseEngine.Book.MetaContent.SpineToHeader[parseEngine.Book.MetaContent.HeaderToSpine[match.startHeadID] + 1];
                        InsertNewRange(parseEngine, currentToken, popupid,
                            match.startHeadID,
                            match.startPosition,
                            Position.AbsoluteEnd, (match.proxPositionInHeadID.ContainsKey(match.startHeadID) && match.proxPositionInHeadID[match.startHeadID] != null) ? match.proxPositionInHeadID[match.startHeadID].Count : 0);
                        while (seekerId != match.endHeadID)
                        {
                            InsertNewRange(parseEngine, currentToken, popupid,
                                seekerId,
                                Position.AbsoluteStart,
                                Position.AbsoluteEnd, (match.proxPositionInHeadID.ContainsKey(seekerId) && match.proxPositionInHeadID[seekerId] != null) ? match.proxPositionInHeadID[seekerId].Count : 0);
                            seekerId = parseEngine.Book.MetaContent.SpineToHeader[parseEngine.Book.MetaContent.HeaderToSpine[seekerId] + 1];
                        }
                        InsertNewRange(parseEngine, currentToken, popupid,
                                match.endHeadID,
                                Position.AbsoluteStart,
                                match.endPosition, (match.proxPositionInHeadID.ContainsKey(match.endHeadID) && match.proxPositionInHeadID[match.endHeadID] != null) ? match.proxPositionInHeadID[match.endHeadID].Count : 0);
                    }
                }
                ++popupid;
            }
            if (currentAction.Equals(default(KeyValuePair<IComplexToken, TOKENTYPE>)))
            {
                currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentToken, TOKENTYPE.INTERSECT);
                return;
            }
            resolve(ref currentAction, currentToken, parseEngine.Book);
            currentAction = new KeyValuePair<IComplexToken, TOKENTYPE>(currentAction.Key, TOKENTYPE.INTERSECT);
        }

        /// <summary>
        /// Merges compareMatch into targetMatch when their spans overlap in spine order, and
        /// reports whether it did. All four head ids must be in HeaderToSpine, otherwise nothing is
        /// merged. Example: target A@10–A@20 and compare A@18–A@30 overlap, since 20 ≥ 18, so the
        /// target becomes A@10–A@30 and takes compare's positions.
        /// </summary>
        private static bool MergeOverlappingMatches(IInternalSearchManager parseEngine, PartialMatchRev compareMatch, ref PartialMatchRev targetMatch)
        {
            if (new[] { compareMatch.startHeadID, compareMatch.endHeadID, targetMatch.startHeadID, targetMatch.endHeadID }.Any(HeadID => !parseEngine.Book.MetaContent.HeaderToSpine.ContainsKey(HeadID)))
                return false;
            var pte = parseEngine.Book.MetaContent.HeaderToSpine;
            if (pte[compareMatch.startHeadID] <= pte[targetMatch.endHeadID] && pte[targetMatch.startHeadID] <= pte[compareMatch.endHeadID])
            {
                // prevStart is the match taken as beginning first and postEnd the one taken as
                // ending last, using Position's comparison operators within a shared header. The
                // merge happens when prevStart ends after postEnd's start header, or in the same
                // header at or after postEnd's start.
                PartialMatchRev prevStart = (pte[compareMatch.startHeadID] < pte[targetMatch.endHeadID] || (compareMatch.startHeadID == targetMatch.startHeadID && compareMatch.startPosition < targetMatch.startPosition)) ? compareMatch : targetMatch;
                PartialMatchRev postEnd = (pte[compareMatch.endHeadID] > pte[targetMatch.endHeadID] || (compareMatch.endHeadID == targetMatch.endHeadID && compareMatch.endPosition > targetMatch.endPosition)) ? compareMatch : targetMatch;
                if (pte[prevStart.endHeadID] > pte[postEnd.startHeadID] || (prevStart.endHeadID == postEnd.startHeadID && prevStart.endPosition >= postEnd.startPosition))
                {
                    // PartialMatchRev is a class, as its use with the as operator requires, so
                    // targetMatch refers to the finished match already stored in the list.
                    // Widening it and unioning the positions change that stored match, and
                    // returning true tells the caller not to append compareMatch.
                    targetMatch.startHeadID = prevStart.startHeadID;
                    targetMatch.startPosition = prevStart.startPosition;
                    targetMatch.endHeadID = postEnd.endHeadID;
                    targetMatch.endPosition = postEnd.endPosition;
                    foreach (var key in compareMatch.proxPositionInHeadID.Keys)
                    {
                        if (targetMatch.proxPositionInHeadID.ContainsKey(key))
                        {
                            targetMatch.proxPositionInHeadID[key].UnionWith(compareMatch.proxPositionInHeadID[key]);
                        }
                        else
                        {
                            targetMatch.proxPositionInHeadID.Add(key, compareMatch.proxPositionInHeadID[key]);
                        }
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
