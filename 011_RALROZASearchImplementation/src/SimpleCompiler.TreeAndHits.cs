/*
 * Compiles formatted query tokens into a tree of PreProcessGroup nodes and resolves that tree into
 * hit tokens. RecursiveBuildTree walks the tokens once, turning words into term operands and
 * bracketed, quoted and colon scopes into sub-groups built by itself, BuildProximity or
 * BuildField. AddOperand keeps each group's entries as operand, operator, operand and appends
 * sub-groups to Groups in the order of their operands. EnumerateHits resolves sub-groups depth
 * first, then walks the operands and matches group operands to Groups by a running coveredGroups
 * index. MarkTerm and BuildField write ParseState flags into the tokens for the hit processing to
 * read.
 */
using RALROZA.Common;
using RALROZA.Search.Interfaces;
using RALROZA.Utility.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RALROZA.Search.Implementation
{
    internal static partial class SimpleCompiler
    {
        /// <summary>
        /// Entry kind for an operand whose result is its sub-group's GroupResultToken;
        /// EnumerateHits puts that token into the entry before processing it.
        /// </summary>
        private const TOKENTYPE GroupOperand = (TOKENTYPE)TERMTOKENTYPE.Phrase;
        /// <summary>
        /// The same kind with the EXCEPT bit added marks a negated sub-group, so a HasFlag(EXCEPT)
        /// test on an operand entry also matches it.
        /// </summary>
        private const TOKENTYPE NotGroupOperand = (TOKENTYPE)((long)TOKENTYPE.EXCEPT | (long)TERMTOKENTYPE.Phrase);

        /// <summary>
        /// Turns the formatted tokens into a group of alternating operands and operators. Terms
        /// become BUILDORdTERMCHAIN operands; parentheses, phrases, proximities and fields become
        /// sub-groups (in Groups, in order) with a group operand. A negated operand is joined by
        /// EXCEPT, or, at the start of a group, becomes a negated group of its own.
        /// </summary>
        private static PreProcessGroup RecursiveBuildTree(List<ComplexToken> tokens, int rangeId, CancellationToken token, bool nested)
        {
            // These carry an operator or a minus sign to the next operand; AddOperand clears them,
            // and an operator with no operand after it is dropped.
            var group = new PreProcessGroup();
            var pendingOp = TOKENTYPE.NONE;
            ComplexToken pendingOpToken = null;
            var negate = false;

            for (int i = 0; i < tokens.Count; i++)
            {
                token.ThrowIfCancellationRequested();
                var current = tokens[i];
                var type = current.QueryTokens.Count > 0 ? current.QueryTokens[0].Type : TOKENTYPE.NONE;

                // The end token and an error token close the query.
                if (current.ParseState == ParseResult.END || (current.ParseState & ParseResult.ALL) != 0)
                    break;

                if (type == TOKENTYPE.BINARY || type == TOKENTYPE.PROX_BINARY)
                {
                    // PROX_BINARY maps to UNION and BINARY to INTERSECT; operands with nothing
                    // between them are joined by INTERSECT in AddOperand.
                    pendingOp = type == TOKENTYPE.PROX_BINARY ? TOKENTYPE.UNION : TOKENTYPE.INTERSECT;
                    pendingOpToken = current;
                }
                else if (type == TOKENTYPE.UNARY)
                {
                    negate = true;
                }
                else if (type.HasFlag(TOKENTYPE.LBRACE))
                {
                    // Any token with the LBRACE flag opens a level and any with RPAREN closes one;
                    // with no closing token the sub-group takes the rest of the query.
                    var end = FindClose(tokens, i, x => x.HasFlag(TOKENTYPE.LBRACE), x => x.HasFlag(TOKENTYPE.RPAREN));
                    var sub = RecursiveBuildTree(tokens.GetRange(i + 1, Math.Max(0, end - i - 1)), rangeId, token, true);
                    AddOperand(group, current, GroupOperand, sub, ref pendingOp, ref pendingOpToken, ref negate);
                    i = end;
                }
                else if (type == TOKENTYPE.PHRASE && current.ParseState.HasFlag(ParseResult.phraseStart | ParseResult.inPhrase))
                {
                    // Phrases do not nest, so the next PHRASE token closes this one; the test
                    // above needs both phraseStart and inPhrase.
                    var end = FindClose(tokens, i, x => false, x => x.HasFlag(TOKENTYPE.PHRASE));
                    var words = tokens.Skip(i + 1).Take(end - i - 1).Where(IsWord).ToList();
                    // A phrase of one word is that word.
                    if (words.Count == 1)
                        AddOperand(group, ReformatTerms(rangeId, MarkTerm(rangeId, words[0])), TOKENTYPE.BUILDORdTERMCHAIN, null, ref pendingOp, ref pendingOpToken, ref negate);
                    if (words.Count < 2)
                    {
                        i = end;
                        continue;
                    }
                    // The phrase reader takes the token after the opening quote as its first word.
                    var sub = new PreProcessGroup();
                    // The range runs to the closing token, or to the last token when unclosed;
                    // leading non-words are skipped and the opening token goes first, as
                    // EnumerateHits looks for OPENQUOTE on the first entry to choose
                    // ProcessOrderedProximity.
                    foreach (var t in tokens.GetRange(i + 1, Math.Min(end, tokens.Count - 1) - i).SkipWhile(x => !IsWord(x)).Prepend(current))
                        sub.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(MarkTerm(rangeId, t), TOKENTYPE.BUILDORdTERMCHAIN));
                    // An unclosed phrase gets an empty closing token, as the reader drops the last one.
                    if (end >= tokens.Count)
                        sub.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(new ComplexToken(), TOKENTYPE.BUILDORdTERMCHAIN));
                    AddOperand(group, current, GroupOperand, sub, ref pendingOp, ref pendingOpToken, ref negate);
                    i = end;
                }
                else if (type == TOKENTYPE.COLON)
                {
                    // Each further COLON inside counts as nested and needs its own RBRACE; the
                    // scope includes the COLON and, when present, the closing token.
                    var end = FindClose(tokens, i, x => x == TOKENTYPE.COLON, x => x == TOKENTYPE.RBRACE);
                    var scope = tokens.GetRange(i, Math.Min(end, tokens.Count - 1) - i + 1);
                    // A proximity reads its distance from the third token and needs a word after it.
                    if (current.ParseState.HasFlag(ParseResult.PROXED) && !scope.Skip(4).Any(IsWord))
                    {
                        i = end;
                        continue;
                    }
                    // PROXED on the COLON token makes the scope a proximity; any other colon scope
                    // is a field.
                    var sub = current.ParseState.HasFlag(ParseResult.PROXED) ? BuildProximity(scope, rangeId) : BuildField(scope, rangeId);
                    AddOperand(group, current, GroupOperand, sub, ref pendingOp, ref pendingOpToken, ref negate);
                    i = end;
                }
                else if (IsWord(current))
                {
                    AddOperand(group, ReformatTerms(rangeId, MarkTerm(rangeId, current)), TOKENTYPE.BUILDORdTERMCHAIN, null, ref pendingOp, ref pendingOpToken, ref negate);
                }
            }
            return group;
        }

        private static bool IsWord(ComplexToken token)
        {
            // Needs SUCCESSFULL_TERM and a first query token with a TERMPART bit, so operators,
            // brackets and failed terms are not words.
            return token.ParseState.HasFlag(ParseResult.SUCCESSFULL_TERM) && token.QueryTokens.Count > 0 && (token.QueryTokens[0].Type & TOKENTYPE.TERMPART) != 0;
        }

        /// <summary>
        /// Index of the token that closes the one at start, or the token count when none does.
        /// </summary>
        private static int FindClose(List<ComplexToken> tokens, int start, Func<TOKENTYPE, bool> opens, Func<TOKENTYPE, bool> closes)
        {
            // Opening tokens raise the depth and a close at depth zero is the match. Example:
            // opener, opener, a, closer, b, closer from index 0: the closer at 3 lowers the depth
            // to zero and 5 is returned.
            var depth = 0;
            for (int i = start + 1; i < tokens.Count; i++)
            {
                var type = tokens[i].QueryTokens.Count > 0 ? tokens[i].QueryTokens[0].Type : TOKENTYPE.NONE;
                if (opens(type))
                    ++depth;
                else if (closes(type) && depth-- == 0)
                    return i;
            }
            return tokens.Count;
        }

        /// <summary>
        /// A term typed without a wildcard was looked up as a prefix; the compiler keeps only the
        /// typed word then.
        /// </summary>
        private static ComplexToken MarkTerm(int rangeId, ComplexToken current)
        {
            // The flag is set on the token itself, so every group holding it sees the flag.
            if (IsWord(current) && !SimpleParser.TokenWild(current.QueryTokens)
                && current.RelatedTermsForRangeGrouping.TryGetValue(rangeId, out var related) && related.Count > 0)
                current.ParseState |= ParseResult.ResolveWildCardFromLeft;
            return current;
        }

        private static void AddOperand(PreProcessGroup group, ComplexToken operand, TOKENTYPE kind, PreProcessGroup sub, ref TOKENTYPE pendingOp, ref ComplexToken pendingOpToken, ref bool negate)
        {
            // Entries alternate, so every operand but the first is preceded by an operator entry:
            // EXCEPT when negated, else the pending operator or INTERSECT, carried by the operator
            // token or a new empty one.
            if (group.PreProcesssedTokens.Count > 0)
            {
                var op = negate ? TOKENTYPE.EXCEPT : (pendingOp == TOKENTYPE.NONE ? TOKENTYPE.INTERSECT : pendingOp);
                group.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(pendingOpToken ?? new ComplexToken(), op));
            }
            else if (negate)
            {
                // A negated first operand has nothing to be taken from, so it becomes a negated
                // sub-group, a plain term wrapped in one first. Example: "-a b" gives Groups [{a}]
                // and entries (a, NotGroupOperand), (empty, INTERSECT), (b, term).
                if (sub == null)
                {
                    sub = new PreProcessGroup();
                    sub.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(operand, kind));
                }
                kind = NotGroupOperand;
            }
            if (sub != null)
            {
                // IsNot follows the final kind; every sub-group is appended in operand order,
                // which EnumerateHits relies on.
                sub.IsNot = kind == NotGroupOperand;
                group.Groups.Add(sub);
            }
            group.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(operand, kind));
            pendingOp = TOKENTYPE.NONE;
            pendingOpToken = null;
            negate = false;
        }

        /// <summary>
        /// "[ : distance : terms ]": every token stays in the group, as the proximity reader
        /// expects.
        /// </summary>
        private static PreProcessGroup BuildProximity(List<ComplexToken> tokens, int rangeId)
        {
            var sub = new PreProcessGroup();
            // Every token, the COLON, distance and brackets included, gets BUILDORdQUERYCHAIN,
            // which sends the group to ProcessProximity.
            foreach (var t in tokens)
                sub.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(MarkTerm(rangeId, t), TOKENTYPE.BUILDORdQUERYCHAIN));
            return sub;
        }

        /// <summary>
        /// "[ kind name : terms ]": the name resolves the field (section one), each term is
        /// searched inside it (section two), and the operators between terms stay as modifiers.
        /// </summary>
        private static PreProcessGroup BuildField(List<ComplexToken> tokens, int rangeId)
        {
            var cmd = tokens[0].ParseState;
            var kind = (TOKENTYPE)INTERNALFIELDTOKENTYPE.Toc;
            // The first matching flag wins, in this order; with none of them the kind stays Toc.
            if (cmd.HasFlag(ParseResult.POST_BINARY_HIGHLIGHT))
                kind = (TOKENTYPE)INTERNALFIELDTOKENTYPE.Annotations;
            else if (cmd.HasFlag(ParseResult.POST_BINARY_NOTE))
                kind = (TOKENTYPE)INTERNALFIELDTOKENTYPE.Notes;
            else if (cmd.HasFlag(ParseResult.POST_BINARY_ANNOTATION))
                kind = (TOKENTYPE)INTERNALFIELDTOKENTYPE.AnnotationsAndNotes;
            else if (cmd.HasFlag(ParseResult.POST_BINARY_COMMUNITY))
                kind = (TOKENTYPE)INTERNALFIELDTOKENTYPE.Community;

            var sub = new PreProcessGroup { IsCommunity = kind == (TOKENTYPE)INTERNALFIELDTOKENTYPE.Community };
            var named = false;
            // The first token is the COLON itself; tokens other than words and INTERSECT or UNION
            // are ignored.
            foreach (var t in tokens.Skip(1))
            {
                var type = t.QueryTokens.Count > 0 ? t.QueryTokens[0].Type : TOKENTYPE.NONE;
                if (type == TOKENTYPE.INTERSECT || type == TOKENTYPE.UNION)
                {
                    // An operator is kept only after the name and when the entry count is odd;
                    // otherwise it is dropped.
                    if (named && sub.PreProcesssedTokens.Count % 2 == 1)
                        sub.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(t, type));
                }
                else if (IsWord(t))
                {
                    // A word arriving at an even count gets an INTERSECT entry carrying the word
                    // token itself. Example: after the COLON, words name, a, b give (name, kind),
                    // (a, kind), (b, INTERSECT), (b, kind).
                    if (named && sub.PreProcesssedTokens.Count % 2 == 0)
                        sub.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(t, TOKENTYPE.INTERSECT));
                    // The first word is the field name, flagged Section1 and kept as typed; later
                    // words get only ResolveField and are reformatted like plain terms.
                    t.ParseState |= ParseResult.ResolveField | (named ? ParseResult.NULL : ParseResult.Section1);
                    sub.PreProcesssedTokens.Add(new KeyValuePair<IComplexToken, TOKENTYPE>(named ? ReformatTerms(rangeId, MarkTerm(rangeId, t)) : t, kind));
                    named = true;
                }
            }
            return sub;
        }

        /// <summary>
        /// Resolves the group tree into result tokens: sub-groups first, then the operands of the
        /// group in order through the Process helpers.
        /// </summary>
        private static PreProcessGroup EnumerateHits(PreProcessGroup preProcessGroup, IInternalSearchManager parseEngine, RALROZA.Interfaces.IBookClass book, HashSet<int> filter, bool generateRanges, CancellationToken token)
        {
            // Sub-groups resolve first so group operands below can read their results; one left
            // without a result gets an empty token carrying its IsCommunity.
            foreach (var sub in preProcessGroup.Groups)
            {
                EnumerateHits(sub, parseEngine, book, filter, generateRanges, token);
                if (sub.GroupResultToken == null)
                    sub.GroupResultToken = new ComplexToken() { IsCommunity = sub.IsCommunity };
            }

            var entries = preProcessGroup.PreProcesssedTokens;
            IComplexToken resultToken = null;
            var section1FieldResult = default(KeyValuePair<IComplexToken, TOKENTYPE>);
            var section2FieldResult = default(KeyValuePair<IComplexToken, TOKENTYPE>);
            int coveredGroups = 0;
            // The first entry decides how the whole group is processed; an empty group falls
            // through to the general loop and leaves the result null.
            var first = entries.Count > 0 ? entries[0] : default(KeyValuePair<IComplexToken, TOKENTYPE>);

            if (first.Value == TOKENTYPE.BUILDORdTERMCHAIN && first.Key.QueryTokens.Any(x => x.Type.HasFlag(TOKENTYPE.OPENQUOTE)))
            {
                int ctr = 0;
                resultToken = ProcessOrderedProximity(preProcessGroup, parseEngine, filter, ref section1FieldResult, ref ctr, generateRanges);
            }
            else if (first.Value == TOKENTYPE.BUILDORdQUERYCHAIN)
            {
                int ctr = 0;
                resultToken = ProcessProximity(preProcessGroup, parseEngine, filter, ref section1FieldResult, ref ctr, generateRanges);
            }
            else if (first.Key != null && Enum.IsDefined(typeof(INTERNALFIELDTOKENTYPE), (long)first.Value))
            {
                // A field's hit documents come from its ranges, so they are always generated.
                for (int ctr = 0; ctr < entries.Count; ctr++)
                {
                    token.ThrowIfCancellationRequested();
                    // Section results and coveredGroups pass by reference, so each call continues
                    // from the state the previous one left.
                    resultToken = ProcessFielded(preProcessGroup, parseEngine, filter, ref section1FieldResult, ref section2FieldResult, ref coveredGroups, ctr, true);
                    // A field that resolves to nothing leaves section one without ranges; the
                    // terms then find nothing in it.
                    if (section1FieldResult.Key != null)
                        section1FieldResult.Key.RangesByRangeGroupingThenHeaders.TryAdd(parseEngine.RangeId, new Dictionary<int, List<IHitConnectorRange>>());
                }
            }
            else
            {
                for (int ctr = 0; ctr < entries.Count; ctr++)
                {
                    token.ThrowIfCancellationRequested();
                    // Odd entries are operators the helpers read at ctr - 1; ProcessNotGroup and
                    // ProcessTerms take ctr by reference and may move it on.
                    if (ctr % 2 == 1)
                        continue;
                    var kind = entries[ctr].Value;
                    if (kind == GroupOperand || kind == NotGroupOperand)
                    {
                        // Groups[coveredGroups] is this operand's sub-group because AddOperand
                        // appended Groups in operand order; the Process helpers advance
                        // coveredGroups.
                        entries[ctr] = new KeyValuePair<IComplexToken, TOKENTYPE>(preProcessGroup.Groups[coveredGroups].GroupResultToken, kind);
                        if (kind == NotGroupOperand && resultToken == null)
                            resultToken = ProcessNotGroup(preProcessGroup, book, resultToken, ref coveredGroups, ref ctr, generateRanges);
                        else if (ctr >= 2 && entries[ctr - 2].Value == NotGroupOperand)
                        {
                            // As in ProcessTerms, the negated parts before are taken from the group.
                            var groupToken = ProcessGroup(preProcessGroup, book, null, ref coveredGroups, ctr, generateRanges);
                            resolveSimple(resultToken, ref groupToken, TOKENTYPE.EXCEPT, book);
                            resultToken = groupToken;
                        }
                        else
                            resultToken = ProcessGroup(preProcessGroup, book, resultToken, ref coveredGroups, ctr, generateRanges);
                    }
                    else
                    {
                        ProcessTerms(preProcessGroup, parseEngine, filter, ref resultToken, ref ctr, generateRanges, token);
                        // Without ranges only the hit documents are counted, so the term is
                        // combined here, as ProcessTerms does with ranges.
                        if (!generateRanges)
                        {
                            var comparionToken = entries[ctr].Key;
                            // A negated operand two back makes this an EXCEPT step; a
                            // NotGroupOperand there matches too through its EXCEPT bit.
                            if (ctr >= 2 && entries[ctr - 2].Value.HasFlag(TOKENTYPE.EXCEPT))
                            {
                                resolveSimple(resultToken, ref comparionToken, TOKENTYPE.EXCEPT, book);
                                resultToken = comparionToken;
                            }
                            else
                                resolveSimple(comparionToken, ref resultToken, ctr == 0 ? TOKENTYPE.INTERSECT : entries[ctr - 1].Value, book);
                        }
                    }
                }
            }

            // Negated parts alone leave nothing to take them from.
            if (entries.Count > 0 && entries.Where((x, i) => i % 2 == 0).All(x => x.Value == NotGroupOperand))
                resultToken = new ComplexToken();
            // A community result from any part marks the whole group and is also kept as
            // CommunityResultToken.
            if (resultToken != null && (resultToken.IsCommunity || preProcessGroup.IsCommunity))
            {
                resultToken.IsCommunity = true;
                preProcessGroup.CommunityResultToken = resultToken;
            }
            // A null result stays null here; the parent group then gives this group an empty
            // token.
            preProcessGroup.GroupResultToken = resultToken;
            if (resultToken != null)
            {
                // HitDocs gathers the result's HitDocs and every header under any of its range
                // groupings.
                preProcessGroup.HitDocs = new HashSet<int>(resultToken.HitDocs);
                foreach (var grouping in resultToken.RangesByRangeGroupingThenHeaders.Values)
                    preProcessGroup.HitDocs.UnionWith(grouping.Keys);
            }
            return preProcessGroup;
        }
    }
}
