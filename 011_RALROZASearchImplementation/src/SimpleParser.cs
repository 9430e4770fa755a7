/*
 * Turns the flat list in manager.rawTokens into grouped ComplexToken entries, with one parse node
 * per kind of input: annotation names and terms, submission names, community terms, commands,
 * operators, separators, closing braces, errors and the end marker. Most nodes take the shared
 * manager, the current index and the active term by reference, append one ComplexToken to
 * manager.formattedTokens, move the index past what they consumed and point the active term at
 * those tokens. Most nodes seed their state from the previous formatted token masked by
 * ParseResult.CLEAN, so scope flags carry forward along the chain. Name nodes widen
 * manager.TermSubset, which the annotation and community term nodes later use to filter their
 * lookups, so a name has to be parsed before its terms.
 */
using System;
using System.Reflection.Emit;
using System.Collections.Generic;
using RALROZA;
using RALROZA.Utility;
using RALROZA.Search;
using RALROZA.Utility.Interfaces;
using RALROZA.Utility.Enums;
using System.Linq;
using RALROZA.Common;

namespace RALROZA.Search.Implementation
{
    internal static partial class SimpleParser
    {   
        #region AnnotationParsingNodes
        /// <summary>
        /// Groups a run of term-part and space tokens into one annotation name and resolves it
        /// through MetaUserContent. Matches are stored as Id to Value under the current range, and
        /// the annotation's terms are added to manager.TermSubset. When nothing matches, the
        /// remaining query is absorbed as an error.
        /// </summary>
        public static void ParseAnnotationName(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult state = ParseResult.NULL;
            ComplexToken last = manager.formattedTokens.Last();
            // Only the CLEAN bits of the previous token carry over. formattedTokens must not be
            // empty, because Last() throws InvalidOperationException on an empty sequence.
            state |= last.ParseState & ParseResult.CLEAN;

            // The range id is read once, so the Add calls and the count checks below all use the
            // same key.
            int RangeKey = manager.RangeId;

            ComplexToken curToken = null;
            Int32 addQueryCTR = 0;
            // The scan starts one past the current index, so the token at queryTokenCTR joins the
            // name whatever its type. For example, TERMPART, SPACE, TERMPART, RBRACE at indices 3
            // to 6 stop at 6, which gives a three-token name covering 3 to 5 and a next index of
            // 6.
            var endRange = queryTokenCTR + 1;
            while (queryTokenCTR < manager.rawTokens.Count)
            {
                if (((TOKENTYPE.TERMPART | TOKENTYPE.SPACE) & manager.rawTokens[endRange].Type) == 0)
                {
                    curToken = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, endRange - queryTokenCTR), state);
                    manager.formattedTokens.Add(curToken);
                    // The stop index is held back and only written to queryTokenCTR at the end, so
                    // the no-match branch below can replace it.
                    addQueryCTR = endRange;
                    break;
                }
                endRange++;
            }

            // When TokenWild returns true, the tokens go to the resolver unchanged, any match
            // counts as OK and every matched Id joins Terms.
            if (TokenWild(curToken.QueryTokens))
            {
                // ToDictionary throws ArgumentException if the resolver returns two entries with
                // the same Id.
                curToken.RelatedTermsForRangeGrouping.Add(
                    RangeKey,
                    manager.Book.MetaUserContent.ResolveHighlightTermList(curToken.QueryTokens).ToDictionary(X => X.Id, X => X.Value)
                    );

                curToken.Terms.UnionWith(curToken.RelatedTermsForRangeGrouping[manager.RangeId].Keys);
                // TermSubset grows by the terms attached to the matched annotations.
                // ParseAnnotationTerm and ParseCommunityTerm later keep only results whose Id is
                // in it.
                manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForAnnotation(curToken.Terms));


                if (curToken.RelatedTermsForRangeGrouping[RangeKey].Count > 0 ) state |= ParseResult.OK;
            }
            else
            {
                // Otherwise a copy of the tokens gets a trailing "*" WILD token before the lookup,
                // and curToken.QueryTokens itself is left as typed.
                var wildedQuery = curToken.QueryTokens.ToList();
                wildedQuery.Add(new QueryToken("*",TOKENTYPE.WILD));

                curToken.RelatedTermsForRangeGrouping.Add(
                    RangeKey,
                    manager.Book.MetaUserContent.ResolveHighlightTermList(wildedQuery ).ToDictionary(X => X.Id, X => X.Value)
                    );


                // With several candidates, OK_EXP needs one whose value equals the first query
                // token compared in lower case, unescaped when that token is Escaped. Only then do
                // the candidates enter Terms and TermSubset; otherwise the state is OK_TBD and
                // nothing is added.
                if (curToken.RelatedTermsForRangeGrouping[RangeKey].Count > 1)
                {
                    if (curToken.RelatedTermsForRangeGrouping[RangeKey].Any(X => X.Value.ToLower().Equals(wildedQuery[0].Escaped 
                        ? wildedQuery[0].Token.ToLower().UnscapeString() 
                        : wildedQuery[0].Token.ToLower())))
                    {
                        state |= ParseResult.OK | ParseResult.OK_EXP;
                        curToken.Terms.UnionWith(curToken.RelatedTermsForRangeGrouping[manager.RangeId].Keys);
                        manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForAnnotation(curToken.Terms));
                    }
                    else state |= ParseResult.OK | ParseResult.OK_TBD;
                }
                else if (curToken.RelatedTermsForRangeGrouping[RangeKey].Count == 1)
                {
                    // A single candidate is exact only on a case-insensitive match. For example,
                    // typing "chap" against the single value "Chapter" compares "chapter" with
                    // "chap" and yields OK|OK_TBD. Its key is added to Terms in either case.
                    state |= curToken.RelatedTermsForRangeGrouping[RangeKey].First().Value.ToLower().Equals(wildedQuery[0].Escaped 
                        ? wildedQuery[0].Token.ToLower().UnscapeString()
                        : wildedQuery[0].Token.ToLower()) 
                        ? ParseResult.OK | ParseResult.OK_EXP
                        : ParseResult.OK | ParseResult.OK_TBD;
                    
                    curToken.Terms.Add(curToken.RelatedTermsForRangeGrouping[manager.RangeId].First().Key);
                    manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForAnnotation(curToken.Terms));
                }
            }

            

            // No match on either path sets ERR, stretches the token over every remaining raw token
            // and moves the index to rawTokens.Count.
            if (curToken.RelatedTermsForRangeGrouping[RangeKey].Count == 0)
            {
                state |= ParseResult.ERR;
                curToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR);
                addQueryCTR = manager.rawTokens.Count;
            }


            activeTerm = curToken.QueryTokens;
            // The state is written last, so every flag set above is included.
            curToken.ParseState = state;
            queryTokenCTR = addQueryCTR;
        }

        /// <summary>
        /// Follows the same steps as ParseAnnotationName, except that the term ends at the first
        /// token without TERMPART, so a space ends it. Results come from
        /// ResolveAnnotationTermTermList, are kept only if their Id is in TermSubset, and never
        /// change Terms or TermSubset.
        /// </summary>
        public static void ParseAnnotationTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult state = ParseResult.NULL;
            ComplexToken last = manager.formattedTokens.Last();
            state |= last.ParseState & ParseResult.CLEAN;

            ComplexToken curToken = null;
            Int32 addQueryCTR = 0;
            var endRange = queryTokenCTR + 1;
            while (queryTokenCTR < manager.rawTokens.Count)
            {
                // The test has no SPACE bit, so "red car" splits into two terms, where a name
                // would keep both words.
                if ((TOKENTYPE.TERMPART & manager.rawTokens[endRange].Type) == 0)
                {
                    curToken = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, endRange - queryTokenCTR), state);
                    manager.formattedTokens.Add(curToken);
                    addQueryCTR = endRange;
                    break;
                }
                endRange++;
            }


            if (TokenWild(curToken.QueryTokens))
            {
                // The TermSubset filter means that with an empty subset every lookup ends with
                // zero matches and therefore ERR.
                curToken.RelatedTermsForRangeGrouping.Add(
                    manager.RangeId,
                    manager.Book.MetaUserContent.ResolveAnnotationTermTermList(curToken.QueryTokens)
                        .Where(x => manager.TermSubset.Contains(x.Id)).ToDictionary(X => X.Id, X => X.Value)
                    );

                if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0) state |= ParseResult.OK;
            }
            else
            {

                var wildedQuery = curToken.QueryTokens.ToList();
                wildedQuery.Add(new QueryToken("*", TOKENTYPE.WILD));

                curToken.RelatedTermsForRangeGrouping.Add(
                    manager.RangeId,
                    manager.Book.MetaUserContent.ResolveAnnotationTermTermList(wildedQuery)
                        .Where(x => manager.TermSubset.Contains(x.Id)).ToDictionary(X => X.Id, X => X.Value)
                    );


                if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
                {
                    // Several candidates use ContainsValue, an exact, case-sensitive match on the
                    // first token's text. The single-candidate branch below lowercases both sides
                    // instead. Neither branch unescapes.
                    state |= curToken.RelatedTermsForRangeGrouping[manager.RangeId].ContainsValue(wildedQuery[0].Token) ? ParseResult.OK | ParseResult.OK_EXP : ParseResult.OK | ParseResult.OK_TBD;
                }
                else if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
                {
                    state |= curToken.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Token.ToLower())
                        ? ParseResult.OK | ParseResult.OK_EXP
                        : ParseResult.OK | ParseResult.OK_TBD;
                }
            }

            // Zero matches after filtering sets ERR and absorbs the rest of the raw tokens, as in
            // the name node.
            if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
            {
                state |= ParseResult.ERR;
                
                curToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR);
                addQueryCTR = manager.rawTokens.Count;
            }

            activeTerm = curToken.QueryTokens;
            curToken.ParseState = state;
            queryTokenCTR = addQueryCTR;
        }

        /// <summary>
        /// Annotation fielding separators produce the same token as highlight fielding separators.
        /// </summary>
        internal static void ParseAnnotationFieldingSeperate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseHighlightFieldingSeperate(manager, ref queryTokenCTR, ref activeTerm);
        }
        #endregion



        #region SubmissionParsingNodes
        /// <summary>
        /// Resolves a submission name through Community.ResolveSubmissionTermList. Unlike the
        /// annotation nodes, the lookup is wildcarded in every case, and the token is flagged
        /// IsCommunity.
        /// </summary>
        public static void ParseSubmissionName(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult state = ParseResult.NULL;
            ComplexToken last = manager.formattedTokens.Last();
            state |= last.ParseState & ParseResult.CLEAN;


            ComplexToken curToken = null;
            Int32 addQueryCTR = 0;
            var endRange = queryTokenCTR + 1;
            while (queryTokenCTR < manager.rawTokens.Count)
            {
                // A name spans term parts and spaces, so multi-word submission names stay in one
                // token.
                if (((TOKENTYPE.TERMPART | TOKENTYPE.SPACE) & manager.rawTokens[endRange].Type) == 0)
                {
                    curToken = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, endRange - queryTokenCTR), state);
                    curToken.IsCommunity = true;
                    manager.formattedTokens.Add(curToken);
                    addQueryCTR = endRange;
                    break;
                }

                endRange++;
            }

            var wildedQuery = curToken.QueryTokens.ToList();
            wildedQuery.Add(new QueryToken("*", TOKENTYPE.WILD));


            curToken.RelatedTermsForRangeGrouping.Add(
                manager.RangeId,
                manager.Book.Community.ResolveSubmissionTermList(wildedQuery).ToDictionary(X => X.Id, X => X.Value)
                );




            if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count() != 0) curToken.Terms.UnionWith(curToken.RelatedTermsForRangeGrouping[manager.RangeId].Keys);



            // Any match sets OK|OK_EXP without comparing the typed text. TermSubset then grows
            // only by the terms of the first element of Terms.
            if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
            {
                state |= ParseResult.OK | ParseResult.OK_EXP;
                manager.TermSubset.UnionWith(manager.Book.Community.GetTermsForSubmission(curToken.Terms.First()));
            }


            // With no match the state keeps only the carried bits, and the index still moves past
            // the name.
            activeTerm = curToken.QueryTokens;
            curToken.ParseState = state;
            queryTokenCTR = addQueryCTR;
        }
        #endregion SubmissionParsingNodes



        #region CommunityParsingNodes
        /// <summary>
        /// Resolves a community term, which ends at the first token without TERMPART, against
        /// Community.ResolveCommunityTermTermList. Results are filtered by TermSubset, and only the
        /// first matching key joins Terms.
        /// </summary>
        public static void ParseCommunityTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult state = ParseResult.NULL;
            ComplexToken last = manager.formattedTokens.Last();
            state |= last.ParseState & ParseResult.CLEAN;


            ComplexToken curToken = null;
            Int32 addQueryCTR = 0;
            var endRange = queryTokenCTR + 1;
            while (queryTokenCTR < manager.rawTokens.Count)
            {
                if ((TOKENTYPE.TERMPART & manager.rawTokens[endRange].Type) == 0)
                {
                    curToken = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, endRange - queryTokenCTR), state);
                    curToken.IsCommunity = true;
                    manager.formattedTokens.Add(curToken);
                    addQueryCTR = endRange;
                    break;
                }
                endRange++;
            }

            if (TokenWild(curToken.QueryTokens))
            {
                curToken.RelatedTermsForRangeGrouping.Add(
                    manager.RangeId,
                    manager.Book.Community.ResolveCommunityTermTermList(curToken.QueryTokens)
                    .Where(x => manager.TermSubset.Contains(x.Id)).ToDictionary(X => X.Id, X => X.Value)
                    );

                // First() takes whichever entry the dictionary enumerates first, so only one Id
                // reaches Terms even when several match.
                if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Any())
                {
                    curToken.Terms.Add(curToken.RelatedTermsForRangeGrouping[manager.RangeId].First().Key);
                }

                if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
                {
                    state |= ParseResult.OK;
                }
            }
            else
            {

                var wildedQuery = curToken.QueryTokens.ToList();
                wildedQuery.Add(new QueryToken("*", TOKENTYPE.WILD));

                curToken.RelatedTermsForRangeGrouping.Add(
                    manager.RangeId,
                    manager.Book.Community.ResolveCommunityTermTermList(wildedQuery)
                        .Where(x => manager.TermSubset.Contains(x.Id)).ToDictionary(X => X.Id, X => X.Value)
                    );

                if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count() != 0)
                {
                    curToken.Terms.Add(curToken.RelatedTermsForRangeGrouping[manager.RangeId].First().Key);
                }

                if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
                {
                    // Several candidates: an exact, case-sensitive ContainsValue on the first
                    // token decides between OK_EXP and OK_TBD.
                    state |=  (curToken.RelatedTermsForRangeGrouping[manager.RangeId].ContainsValue(wildedQuery[0].Token)) ? ParseResult.OK | ParseResult.OK_EXP : ParseResult.OK | ParseResult.OK_TBD;
                }
                else if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
                {
                    state |= curToken.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Token.ToLower()) ? ParseResult.OK | ParseResult.OK_EXP : ParseResult.OK | ParseResult.OK_TBD;
                }
            }

            // An empty result still gets OK|OK_EXP here, so the index moves past the term instead
            // of absorbing the rest of the query as the annotation nodes do.
            if (curToken.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
            {
                state |= ParseResult.OK | ParseResult.OK_EXP;
            }


            activeTerm = curToken.QueryTokens;
            curToken.ParseState = state;
            queryTokenCTR = addQueryCTR;
        }

        /// <summary>
        /// Community separators produce the same grouping token as command fielding separators.
        /// </summary>
        internal static void ParseCommunitySeparate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseCMDFieldingSeperate(manager, ref queryTokenCTR, ref activeTerm);
        }
        #endregion


        //Standard
        #region StandardParsingNodes
        internal static void ParseEOF(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            // Wraps the last raw token in an END token. The index and activeTerm are left
            // unchanged.
            manager.formattedTokens.Add(new ComplexToken(format: manager.rawTokens.GetRange(manager.rawTokens.Count - 1, 1), result: ParseResult.END));
        }


        internal static void ParseError(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken nextNodes = null;
            // With no previous token the error state is ALL. If the previous token has any
            // AccScope bit, its full state is inherited; otherwise the state is ALL.
            if (manager.formattedTokens.Count == 0 || ((manager.formattedTokens.Last().ParseState & ParseResult.AccScope) > 0))
            {
                // The error token holds every raw token from the current index to the end.
                nextNodes = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR), manager.formattedTokens.Count == 0 ? ParseResult.ALL : manager.formattedTokens.Last().ParseState);
            }
            else
            {
                nextNodes = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR), ParseResult.ALL);
            }

            // The index jumps to Count, so everything left has been consumed.
            queryTokenCTR = manager.rawTokens.Count;
            activeTerm = nextNodes.QueryTokens;
            manager.formattedTokens.Add(nextNodes);
        }

        /// <summary>
        /// Consumes an operator plus at most one following space. It needs a raw token after the
        /// operator and a previous formatted token, since both the indexer and Last() throw
        /// otherwise.
        /// </summary>
        internal static void ParseBinary(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            Int32 offset = 1;

            var tmpToken = new ComplexToken();
            tmpToken.ParseState = ParseResult.CLEAN;

            if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.SPACE) offset++;
            // Intersecting with the previous state keeps only the CLEAN bits that were already set
            // before.
            tmpToken.ParseState &= manager.formattedTokens.Last().ParseState;
            tmpToken.ParseState |= ParseResult.Binary;
            tmpToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, offset);

            activeTerm = tmpToken.QueryTokens;

            queryTokenCTR = queryTokenCTR + offset;
            manager.formattedTokens.Add(tmpToken);
        }

        /// <summary>
        /// Consumes an operator plus at most one following space, like ParseBinary, but it may also
        /// open the query.
        /// </summary>
        internal static void ParseUnary(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            Int32 offset = 1;


            var tmpToken = new ComplexToken();
            tmpToken.ParseState = ParseResult.CLEAN;

            // A unary operator can come first in the query, so with no previous token the state
            // starts at NULL rather than calling Last().
            if (manager.formattedTokens.Count > 0)
            {
                tmpToken.ParseState &= manager.formattedTokens.Last().ParseState;
            }
            else
            {
                tmpToken.ParseState = ParseResult.NULL;
            }


            tmpToken.ParseState |= ParseResult.Unary;

            // For example, NOT, SPACE, TERMPART at index 0 gives offset 2, so the token covers NOT
            // and the space and the next index points at the term.
            if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.SPACE) offset++;

            tmpToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, offset);

            activeTerm = tmpToken.QueryTokens;

            queryTokenCTR = queryTokenCTR + offset;
            manager.formattedTokens.Add(tmpToken);
        }


        /// <summary>
        /// Classifies a command token by what follows it: a LANGLE gives Flags, a section keyword
        /// gives Header plus an OPEN_* or COMMUNITY_NEXT flag, and ANNKEY or CMDKEY gives
        /// COMMUNITY_SUB_HEADER. The keyword and trailing spaces are consumed along with the
        /// command.
        /// </summary>
        internal static void ParseCMD(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken tmpToken = new ComplexToken();
            tmpToken.ParseState = ParseResult.CLEAN;
            Int32 offset = 1;


            if (manager.formattedTokens.Count > 0)
            {
                tmpToken.ParseState &= manager.formattedTokens.Last().ParseState;
            }
            else
            {
                tmpToken.ParseState = ParseResult.NULL;
            }


            if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.SPACE) offset++;
            // The LANGLE is only inspected, not consumed, so the next node starts on it.
            if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.LANGLE)
            {
                tmpToken.ParseState |= ParseResult.Flags;
            }
            else
            {

                tmpToken.ParseState |= ParseResult.Header;
                if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.SPACE) offset++;
                // Each section keyword maps to its own flag, except CHAPTER, which shares
                // OPEN_CONTENT with CONTENT.
                if ((manager.rawTokens[queryTokenCTR + offset].Type & (TOKENTYPE.BOOKMARK | TOKENTYPE.COMMUNITY | TOKENTYPE.SUBMISSION | TOKENTYPE.CONTENT | TOKENTYPE.CHAPTER | TOKENTYPE.ANNOTATION | TOKENTYPE.HIGHLIGHT | TOKENTYPE.NOTE)) > 0)
                {
                    var x = manager.rawTokens[queryTokenCTR + offset].Type;
                    if (x == TOKENTYPE.COMMUNITY) tmpToken.ParseState |= ParseResult.COMMUNITY_NEXT;
                    else if (x == TOKENTYPE.ANNOTATION) tmpToken.ParseState |= ParseResult.OPEN_ANNOTATION;
                    else if (x == TOKENTYPE.SUBMISSION) tmpToken.ParseState |= ParseResult.OPEN_SUBMISSION;
                    else if (x == TOKENTYPE.HIGHLIGHT) tmpToken.ParseState |= ParseResult.OPEN_HIGHLIGHT;
                    else if (x == TOKENTYPE.NOTE) tmpToken.ParseState |= ParseResult.OPEN_NOTE;
                    else if (x == TOKENTYPE.BOOKMARK) tmpToken.ParseState |= ParseResult.OPEN_BOOKMARK;
                    else if (x == TOKENTYPE.CONTENT) tmpToken.ParseState |= ParseResult.OPEN_CONTENT;
                    else if (x == TOKENTYPE.CHAPTER) tmpToken.ParseState |= ParseResult.OPEN_CONTENT;
                   
                    // When any bit besides Header is set, the keyword and one space after it are
                    // consumed. For example, CMD, SPACE, ANNOTATION, SPACE, TERMPART from index 0
                    // ends with offset 4, and the next index lands on the term.
                    if ((tmpToken.ParseState & ~ParseResult.Header) != 0)
                    {
                        offset++;
                        if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.SPACE) offset++;
                    }
                }
                else if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.ANNKEY || manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.CMDKEY)
                {
                    // A key token right after the command is consumed with it as a sub header.
                    tmpToken.ParseState |= ParseResult.COMMUNITY_SUB_HEADER;
                    offset++;
                }
            }




            // If the LAST-masked state hits any OPERATORS bit, the command takes every remaining
            // raw token.
            if ((ParseResult.OPERATORS & (ParseResult.LAST & tmpToken.ParseState)) > 0)
            {
                offset = manager.rawTokens.Count - queryTokenCTR;
            }

            tmpToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, offset);


            activeTerm = tmpToken.QueryTokens;

            queryTokenCTR = queryTokenCTR + offset;
            manager.formattedTokens.Add(tmpToken);

        }

        private static void ParseCMDFieldingSeperate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken tmpToken = new ComplexToken();
            // Requires a previous formatted token, since Last() is called without a count check.
            tmpToken.ParseState = ParseResult.CLEAN & manager.formattedTokens.Last().ParseState;
            Int32 offset = 1;


            if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.SPACE) offset++;

            // Marks the separator as opening an in-group and closing the m-group. activeTerm is
            // reset to a new empty list, so the next term starts empty.
            tmpToken.ParseState |= ParseResult.OPEN_INGROUP | ParseResult.CLOSE_ING_MGROUP;
            tmpToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, offset);

            activeTerm = new List<IQueryToken>();
            queryTokenCTR = queryTokenCTR + offset;
            manager.formattedTokens.Add(tmpToken);
        }

        internal static void ParseFieldingOneSeperate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken tmpToken = new ComplexToken();
            tmpToken.ParseState = ParseResult.CLEAN & manager.formattedTokens.Last().ParseState;
            Int32 offset = 1;


            if (manager.rawTokens[queryTokenCTR + offset].Type == TOKENTYPE.SPACE) offset++;


            // XOR toggles the inherited CLOSE_ING_SGROUP bit: it is set if the previous token
            // lacked it and cleared if it had it.
            tmpToken.ParseState ^= ParseResult.CLOSE_ING_SGROUP;
            // The _ST_NEXT flags are then set unconditionally, after the toggle.
            tmpToken.ParseState |= ParseResult.OPEN_INGROUP_ST_NEXT | ParseResult.CLOSE_ING_SGROUP_ST_NEXT;
            tmpToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, offset);

            activeTerm = new List<IQueryToken>();
            queryTokenCTR = queryTokenCTR + offset;
            manager.formattedTokens.Add(tmpToken);
        }

        internal static void ParseRBrace(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            // A closing brace is a single token with a fixed CLOSESCOPE|TERM state that inherits
            // nothing from the previous token and skips no spaces.
            ComplexToken tmpToken = new ComplexToken(ParseResult.CLOSESCOPE | ParseResult.TERM);
            Int32 offset = 1;

            tmpToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, offset);

            activeTerm = tmpToken.QueryTokens;
            queryTokenCTR = queryTokenCTR + offset;
            manager.formattedTokens.Add(tmpToken);
        }
        #endregion

    }


}
