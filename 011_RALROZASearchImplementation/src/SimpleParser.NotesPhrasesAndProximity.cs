/*
 * Parse handlers that consume raw query tokens from manager.rawTokens at queryTokenCTR and append
 * ComplexToken entries to manager.formattedTokens, passing the counter and the current term back
 * through ref parameters. Each new token starts from the previous formatted token's flags masked
 * by ParseResult.InheritMask, so the order of the formatted list carries state forward. Note-name
 * parsing resolves candidates from the book's user content and widens manager.TermSubset, while
 * note-term parsing keeps only candidates already in that subset, so a name must be parsed before
 * its terms. Phrase and proximity handlers mark boundaries, whitespace and distances, or wrap
 * shared term parsers to toggle OptORotherSent.
 */
using RALROZA.Common;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALROZA.Search.Implementation
{
    internal static partial class SimpleParser
    {
        /// <summary>
        /// Bitmask of token types that may continue a note name; a raw token whose type shares no
        /// bit with it ends the run.
        /// </summary>
        private const long NoteNameTokenTypes = 1610080321L;
        private const long NoteTermTokenTypes = (long)TOKENTYPE.TERMPART;

        /// <summary>
        /// Groups a run of raw tokens into one note-name token and resolves matching note terms for
        /// the current RangeId; the scan ends at the first raw token whose type has no bit in
        /// NoteNameTokenTypes, and queryTokenCTR is moved to that token.
        /// </summary>
        public static void ParseNoteName(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult parseState = new ParseResult();
            parseState |= manager.formattedTokens.Last().ParseState & ParseResult.InheritMask;

            ComplexToken token = null;
            int nextCTR = 0;

            int soCTR = queryTokenCTR + 1;

            while (queryTokenCTR < manager.rawTokens.Count)
            {
                // The run spans [queryTokenCTR, soCTR). For example, starting at 2 with tokens 3
                // and 4 matching and 5 not, tokens 2 to 4 form the name and the counter becomes 5.
                if ((NoteNameTokenTypes & (long)manager.rawTokens[soCTR].Type) == 0)
                {
                    token = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, soCTR - queryTokenCTR), parseState);
                    manager.formattedTokens.Add(token);

                    nextCTR = soCTR;
                    break;
                }
                soCTR++;
            }

            // Wild queries are resolved as given. Only the first resolved id enters Terms, but the
            // notes for that id still widen TermSubset.
            if (TokenWild(token.QueryTokens))
            {
                // ToDictionary throws if the resolved list repeats an Id.
                token.RelatedTermsForRangeGrouping.Add(manager.RangeId, manager.Book.MetaUserContent.ResolveNoteTermList(token.QueryTokens).ToDictionary(X => X.Id, X => X.Value));
                token.Terms.UnionWith(token.RelatedTermsForRangeGrouping[manager.RangeId].Keys.Take(1));
                manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForNote(token.Terms));

                if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
                {
                    parseState |= ParseResult.ParseTrue;
                }
            }
            else
            {
                // Non-wild input is matched as a prefix by resolving a copy with a trailing "*"
                // wildcard; the token's own QueryTokens are left unchanged.
                List<IQueryToken> wildedQuery = token.QueryTokens.ToList();
                wildedQuery.Add(new QueryToken("*", TOKENTYPE.wildcardTerm));
                token.RelatedTermsForRangeGrouping.Add(manager.RangeId, manager.Book.MetaUserContent.ResolveNoteTermList(wildedQuery).ToDictionary(X => X.Id, X => X.Value));
                if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count() != 0)
                {
                    token.Terms.UnionWith(token.RelatedTermsForRangeGrouping[manager.RangeId].Keys);
                }

                // With several candidates the result is ParseTrue only when one value equals the
                // first query token, compared in lower case and unescaped if it was escaped. Query
                // "ide" resolving to "idea" and "ideal" gives ParseFalse, and TermSubset is not
                // widened.
                if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
                {
                    parseState |= token.RelatedTermsForRangeGrouping[manager.RangeId].Any(X => X.Value.ToLower().Equals(wildedQuery[0].Escaped ? Regexes.UnscapeString(wildedQuery[0].Token.ToLower()) : wildedQuery[0].Token.ToLower())) ? ParseResult.ParseTrue | ParseResult.Parsed : ParseResult.ParseFalse | ParseResult.Parsed;
                    if (parseState.HasFlag(ParseResult.ParseTrue))
                    {
                        manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForNote(token.Terms));
                    }
                }
                else if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
                {
                    parseState |= token.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Escaped ? Regexes.UnscapeString(wildedQuery[0].Token.ToLower()) : wildedQuery[0].Token.ToLower()) ? ParseResult.ParseTrue | ParseResult.Parsed : ParseResult.ParseFalse | ParseResult.Parsed;
                    if (parseState.HasFlag(ParseResult.ParseTrue))
                    {
                        manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForNote(token.Terms));
                    }
                }
            }

            // No candidate at all is still marked ParseTrue and Parsed, so an unmatched note name
            // does not fail the parse here.
            if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
            {
                parseState |= ParseResult.ParseTrue | ParseResult.Parsed;
            }

            activeTerm = token.QueryTokens;
            token.ParseState = parseState;
            queryTokenCTR = nextCTR;
        }
        /// <summary>
        /// Same grouping as ParseNoteName but for TERMPART runs, and candidates are kept only if
        /// their id is already in manager.TermSubset, so results depend on an earlier note-name
        /// parse having filled that set.
        /// </summary>
        public static void ParseNoteTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult parseState = manager.formattedTokens.Last().ParseState & ParseResult.InheritMask;

            ComplexToken token = null;
            int nextCTR = 0;

            int soCTR = queryTokenCTR + 1;

            while (queryTokenCTR < manager.rawTokens.Count)
            {
                if ((NoteTermTokenTypes & (long)manager.rawTokens[soCTR].Type) == 0)
                {
                    token = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, soCTR - queryTokenCTR), parseState);
                    manager.formattedTokens.Add(token);
                    nextCTR = soCTR;
                    break;
                }
                soCTR++;
            }

            if (TokenWild(token.QueryTokens))
            {
                token.RelatedTermsForRangeGrouping.Add(manager.RangeId, manager.Book.MetaUserContent.ResolveNoteTermTermList(token.QueryTokens).Where(x => manager.TermSubset.Contains(x.Id)).ToDictionary(X => X.Id, X => X.Value));
                token.Terms.UnionWith(token.RelatedTermsForRangeGrouping[manager.RangeId].Keys.Take(1));

                if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
                {
                    parseState |= ParseResult.ParseTrue;
                }
            }
            else
            {
                List<IQueryToken> wildedQuery = token.QueryTokens.ToList();
                wildedQuery.Add(new QueryToken("*", TOKENTYPE.wildcardTerm));
                // Unlike ParseNoteName, only the first surviving candidate's id is added to Terms
                // in this branch.
                token.RelatedTermsForRangeGrouping.Add(manager.RangeId, manager.Book.MetaUserContent.ResolveNoteTermTermList(wildedQuery).Where(x=> manager.TermSubset.Contains(x.Id)).ToDictionary(X => X.Id, X => X.Value));
                if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count() != 0)
                {
                    token.Terms.Add(token.RelatedTermsForRangeGrouping[manager.RangeId].First().Key);
                }

                if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
                {
                    // ContainsValue compares exactly, so with several candidates the match is
                    // case-sensitive and the token is not unescaped, unlike the single-candidate
                    // test below, which lowercases both sides.
                    parseState |= token.RelatedTermsForRangeGrouping[manager.RangeId].ContainsValue(wildedQuery[0].Token) ? ParseResult.ParseTrue | ParseResult.Parsed : ParseResult.ParseFalse | ParseResult.Parsed;
                }
                else if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
                {
                    parseState |= token.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Token.ToLower()) ? ParseResult.ParseTrue | ParseResult.Parsed : ParseResult.ParseFalse | ParseResult.Parsed;
                }
            }

            // With no candidate the token takes every remaining raw token and the counter jumps to
            // the end, so parsing of this query stops after this token.
            if (token.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
            {
                parseState |= ParseResult.ParseFalse;

                token.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR);
                nextCTR = manager.rawTokens.Count;
            }

            activeTerm = token.QueryTokens;
            token.ParseState = parseState;
            queryTokenCTR = nextCTR;
        }
        /// <summary>
        /// Delegates entirely to ParseCMDFieldingSeperate.
        /// </summary>
        internal static void ParseNoteSeparate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseCMDFieldingSeperate(manager, ref queryTokenCTR, ref activeTerm);
        }

        /// <summary>
        /// Emits the opening phrase token. It keeps only inherited flags from the previous token
        /// and adds phraseStart and inPhrase, which the phrase-term handlers test to set
        /// OptORotherSent.
        /// </summary>
        internal static void ParsePhrase(IInternalSearchManager manager,ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken phraseToken = new ComplexToken(ParseResult.InheritMask);
            int advance = 1;

            // Unlike the handlers below that call Last(), this one handles an empty formatted
            // list, where Last() would throw.
            if (manager.formattedTokens.Count != 0)
            {
                phraseToken.ParseState &= manager.formattedTokens.Last().ParseState;
            }
            else
            {
                phraseToken.ParseState = ParseResult.none;
            }
            phraseToken.ParseState |= ParseResult.phraseStart | ParseResult.inPhrase;
            phraseToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, advance);

            // A new empty activeTerm starts collecting terms inside the phrase.
            activeTerm = new List<IQueryToken>();
            queryTokenCTR += advance;
            manager.formattedTokens.Add(phraseToken);
        }

        /// <summary>
        /// Whitespace right after a queryVF or phraseStart token is folded into that token when it
        /// holds no separator, so consecutive spaces make one token. Any other whitespace becomes a
        /// new queryVF token.
        /// </summary>
        internal static void ParseVirtualWhitespace(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            if (manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.queryVF) || manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.phraseStart))
            {
                if (!manager.formattedTokens.Last().QueryTokens.Select(X => X.Type).Contains(TOKENTYPE.seperator))
                {
                    ComplexToken SO = manager.formattedTokens.Last();
                    SO.QueryTokens.Add(manager.rawTokens[queryTokenCTR++]);
                    SO.QueryTokens = SO.QueryTokens;
                    return;
                }
            }
            ParseContextlessWhitespace(manager, ref queryTokenCTR, ref activeTerm);
        }

        /// <summary>
        /// Runs ParseTerm, then XORs OptORotherSent into whatever token ParseTerm left last. The
        /// flag is chosen when the previous token opens a phrase, or carries OptORotherSent without
        /// OptionalModifier. Because XOR toggles, a token that already has the flag loses it.
        /// </summary>
        internal static void ParsePhraseTerm(IInternalSearchManager manager,ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult SO = ParseResult.none;
            if (manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.phraseStart))
            {
                SO = ParseResult.OptORotherSent;
            }
            else if (manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.OptORotherSent) && !manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.OptionalModifier))
            {
                SO = ParseResult.OptORotherSent;
            }

            ParseTerm(manager, ref queryTokenCTR, ref activeTerm);

            manager.formattedTokens.Last().ParseState ^= SO;
        }

        /// <summary>
        /// Same flag handling as ParsePhraseTerm, but the term itself is parsed by
        /// ParseCommunityTerm.
        /// </summary>
        internal static void ParseCommunityPhraseTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult SO = ParseResult.none;
            if (manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.phraseStart))
            {
                SO = ParseResult.OptORotherSent;
            }
            else if (manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.OptORotherSent) && !manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.OptionalModifier))
            {
                SO = ParseResult.OptORotherSent;
            }

            ParseCommunityTerm(manager, ref queryTokenCTR, ref activeTerm);

            manager.formattedTokens.Last().ParseState ^= SO;
        }

        /// <summary>
        /// Emits the closing phrase token and decides its flags from the next raw token, if any. In
        /// both branches inPhrase is toggled by XOR on the inherited flags.
        /// </summary>
        internal static void ParsePhraseEnd(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken phraseToken = new ComplexToken(ParseResult.phraseEnd | ParseResult.ParseTrue);
            phraseToken.ParseState &= manager.formattedTokens.Last().ParseState;
            int advance = 1;
            IQueryToken SO = null;
            if (manager.rawTokens.Count > queryTokenCTR + advance)
            {
                SO = manager.rawTokens[queryTokenCTR + advance];
            }

            // Only the operation check tests bits. textOperation, proxDistance, phrase and
            // wildcard must equal the type exactly, so a combined type matches only through
            // anyOperation.
            if (SO != null && (SO.Type == TOKENTYPE.textOperation || (SO.Type & TOKENTYPE.anyOperation) > 0 || SO.Type == TOKENTYPE.proxDistance || SO.Type == TOKENTYPE.phrase || SO.Type == TOKENTYPE.wildcard))
            {
                // When an operator, distance, new phrase or wildcard follows, the phrase ends as
                // ParseTrue.
                phraseToken.ParseState = ParseResult.InheritMask & manager.formattedTokens.Last().ParseState;
                phraseToken.ParseState ^= ParseResult.inPhrase;
                phraseToken.ParseState |= ParseResult.phraseEnd | ParseResult.ParseTrue;
            }
            else
            {
                // Otherwise, including at the end of input, the shared raw token itself gets
                // phraseClose added to its type, and the phrase ends with OptionalModifier instead
                // of ParseTrue.
                phraseToken.ParseState = ParseResult.InheritMask & manager.formattedTokens.Last().ParseState;
                phraseToken.ParseState ^= ParseResult.inPhrase;
                manager.rawTokens[queryTokenCTR].Type |= TOKENTYPE.phraseClose;
                phraseToken.ParseState |= ParseResult.phraseEnd | ParseResult.OptionalModifier;
            }

            phraseToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, advance);
            activeTerm = new List<IQueryToken>();
            queryTokenCTR += advance;
            manager.formattedTokens.Add(phraseToken);
        }

        /// <summary>
        /// Emits a proximity token. A raw token text longer than two characters is treated as a
        /// tail range that absorbs all remaining tokens. Otherwise it is a number that also takes a
        /// following proxDistance token.
        /// </summary>
        internal static void ParseProxNumber(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken phraseToken = new ComplexToken(ParseResult.InheritMask);
            int advance = 1;

            phraseToken.ParseState &= manager.formattedTokens.Last().ParseState;

            if (manager.rawTokens[queryTokenCTR].Token.Length > 2)
            {
                // For example, at index 3 of 6 raw tokens, advance becomes 3 and the counter lands
                // at the end of the list.
                advance = manager.rawTokens.Count - queryTokenCTR;
                phraseToken.ParseState |= ParseResult.binaryTailRange;
            }
            else
            {
                // For example, a number followed by a proxDistance token consumes both, so the
                // counter moves by 2.
                if (manager.rawTokens[queryTokenCTR + advance].Type == TOKENTYPE.proxDistance)
                {
                    advance++;
                }

                phraseToken.ParseState |= ParseResult.binaryTailNumber;
            }
            phraseToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, advance);

            activeTerm = new List<IQueryToken>();
            queryTokenCTR += advance;
            manager.formattedTokens.Add(phraseToken);
        }

        /// <summary>
        /// Delegates entirely to ParseCMDFieldingSeperate.
        /// </summary>
        internal static void ParseProxFieldingSeperate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseCMDFieldingSeperate(manager, ref queryTokenCTR, ref activeTerm);
        }

        /// <summary>
        /// Emits a one-token whitespace entry flagged queryVF; ParseVirtualWhitespace checks that
        /// flag to merge later whitespace into this token.
        /// </summary>
        internal static void ParseContextlessWhitespace(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ComplexToken proxToken = new ComplexToken(ParseResult.InheritMask);
            int advance = 1;

            proxToken.ParseState &= manager.formattedTokens.Last().ParseState;
            proxToken.ParseState |= ParseResult.queryVF;
            proxToken.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, advance);

            activeTerm = new List<IQueryToken>();
            queryTokenCTR += advance;
            manager.formattedTokens.Add(proxToken);
        }

        /// <summary>
        /// Same flag handling as ParsePhraseTerm, applied to proximity terms parsed by ParseTerm.
        /// </summary>
        internal static void ParseProxTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult SO = ParseResult.none;
            if (manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.phraseStart))
            {
                SO = ParseResult.OptORotherSent;
            }
            else if (manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.OptORotherSent) && !manager.formattedTokens.Last().ParseState.HasFlag(ParseResult.OptionalModifier))
            {
                SO = ParseResult.OptORotherSent;
            }

            ParseTerm(manager, ref queryTokenCTR, ref activeTerm);

            manager.formattedTokens.Last().ParseState ^= SO;
        }

        /// <summary>
        /// Delegates entirely to ParseBinary.
        /// </summary>
        internal static void ParseProxBinary(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseBinary(manager, ref queryTokenCTR, ref activeTerm);
        }
    }
}
