/*
 * Turns spaces, field and highlight names and terms, and parentheses of a search query into
 * ComplexToken entries. Each parser reads manager.rawTokens from the cursor queryTokenCTR, appends
 * one ComplexToken to manager.formattedTokens, sets activeTerm and moves the cursor past what it
 * consumed. Most start from the previous formatted token's flags masked by ParseResult.InheritMask
 * and then add their own. Name parsers resolve a name against the book's metadata and widen
 * manager.TermSubset, which the matching term parsers then filter on, so a name must be parsed
 * before its term. A name or term that resolves to nothing is marked EXCLUDE and takes the rest of
 * the query with it.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

using RALROZA.Common;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation;

static internal partial class SimpleParser
{

    #region Space

    /// <summary>
    /// Handles a space token. As the first formatted token it is kept as a highlight-ignored token
    /// and becomes activeTerm; otherwise the token after it decides whether the space is ignored or
    /// turned into an implicit AND.
    /// </summary>
    internal static void ParseSpace(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
    {
        ComplexToken parsedTerms = new ComplexToken();
        int consumed = 1;

        // Starts from the inheritable flags of the previous formatted token; Last() is reached
        // only when the list is non-empty.
        parsedTerms.ParseState = ParseResult.InheritMask;
        if (manager.formattedTokens.Count > 0)
            parsedTerms.ParseState &= manager.formattedTokens.Last().ParseState;
        else
        {
            // A leading space has nothing to join to, so it gets only HIGHLIGHTIGNORE, drops all
            // inherited flags and consumes exactly one token.
            parsedTerms.ParseState = ParseResult.HIGHLIGHTIGNORE;
            parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR++, 1);
            activeTerm = parsedTerms.QueryTokens;
            manager.formattedTokens.Add(parsedTerms);
            return;
        }

        // Reads the token after the space with no bounds check, so a token such as EOQ must follow
        // it. A space followed by the end, an AND/OR/NOT operator or a closing paren joins nothing
        // and is marked TERMIGNORE; for example, a space followed by an OREQ token is ignored.
        if ((manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.EOQ) ||
            (manager.rawTokens[queryTokenCTR + consumed].Type & (TOKENTYPE.ANDEQ | TOKENTYPE.OREQ | TOKENTYPE.NOTEQ)) > 0 ||
            (manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.RPAREN) ||
            (manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.HRPAREN))
            parsedTerms.ParseState |= ParseResult.TERMIGNORE;
        else
        {
            // Between two terms the space's type is replaced in place by ANDEQ, so later stages
            // read it as an AND and both sides must match for highlighting.
            manager.rawTokens[queryTokenCTR].Type = TOKENTYPE.ANDEQ;
            parsedTerms.ParseState |= ParseResult.HIGHLIGHTMUSTMATCH;
        }

        parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, consumed);
        // Unlike the leading-space case, activeTerm is cleared because the space is not a term.
        activeTerm = [];
        queryTokenCTR += consumed;

        manager.formattedTokens.Add(parsedTerms);
    }

    #endregion

    #region Field

    /// <summary>
    /// Returns true as soon as any token carries a HIGHLIGHTWILD or METAWILD bit; an empty list
    /// gives false. The name and term parsers use this to choose between a lookup as written and a
    /// prefix lookup.
    /// </summary>
    internal static bool TokenWild(List<IQueryToken> currentList)
    {
        foreach (var item in currentList)
            if ((item.Type & (TOKENTYPE.HIGHLIGHTWILD | TOKENTYPE.METAWILD)) > 0)
                return true;
        return false;
    }

    /// <summary>
    /// Parses a field name at the cursor, resolves it against the book's field metadata under
    /// manager.RangeId, and on a match adds the matched fields' terms to manager.TermSubset for a
    /// later ParseFieldTerm.
    /// </summary>
    public static void ParseFieldName(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
    {
        // A token ends the name when its type has no bits other than HIGHLIGHTWORD, which includes
        // a type of zero.
        const TOKENTYPE PARSE_OFF_VAL = ~(TOKENTYPE.HIGHLIGHTWORD);

        ParseResult parseState = ParseResult.NULL;
        // Needs a previous formatted token to inherit from.
        parseState |= manager.formattedTokens.Last().ParseState & ParseResult.InheritMask;
        ComplexToken parsedTerms = null;
        int newqtCTR = 0;
        int tokenCTR = queryTokenCTR + 1;
        // Scans from the token after the cursor for the first stopping token; the name runs from
        // the cursor up to it. For example, cursor 3 and a stopping token at 6 give GetRange(3,
        // 3), tokens 3 to 5, and the cursor later moves to 6.
        while (queryTokenCTR < manager.rawTokens.Count)
        {
            if ((manager.rawTokens[tokenCTR].Type & PARSE_OFF_VAL) == 0)
            {
                parsedTerms = new(manager.rawTokens.GetRange(queryTokenCTR, tokenCTR - queryTokenCTR), parseState);
                manager.formattedTokens.Add(parsedTerms);
                newqtCTR = tokenCTR;
                break;
            }
            ++tokenCTR;
        }

        // With a wildcard the tokens are resolved as written and every returned field id counts as
        // a match.
        if (TokenWild(parsedTerms.QueryTokens))
        {
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaContent.ResolveFieldTermList(parsedTerms.QueryTokens)
                .ToDictionary(X => X.Id, X => X.Value));

            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
            {
                parseState |= ParseResult.MATCH;
                parsedTerms.Terms.UnionWith(parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Keys);
                // All terms of the matched fields join TermSubset, which ParseFieldTerm filters
                // its results against.
                manager.TermSubset.UnionWith(manager.Book.MetaContent.GetTermsForField(parsedTerms.Terms));
            }
        }
        else
        {
            // Without a wildcard a trailing "*" turns the name into a prefix search; it is added
            // to a copy, so parsedTerms.QueryTokens is unchanged.
            var wildedQuery = parsedTerms.QueryTokens.ToList();
            wildedQuery.Add(new QueryToken("*", TOKENTYPE.METAWILD));
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaContent.ResolveFieldTermList(wildedQuery)
                .ToDictionary(X => X.Id, X => X.Value));
            // Several prefix hits count as a match only if one value equals the name ignoring
            // case; otherwise the state gets MOD.
            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
            {
                // When the token is marked Escaped it is lowercased before UnscapeString runs.
                // Only wildedQuery[0] is compared, so a multi-token name is judged by its first
                // token.
                if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Any(X => X.Value.ToLower().Equals(wildedQuery[0].Escaped ? Regexes.UnscapeString(wildedQuery[0].Token.ToLower()) : wildedQuery[0].Token.ToLower())))
                {
                    parseState |= ParseResult.MATCH | ParseResult.WILD;
                    // Only the id of the exact hit is added to Terms. For example, name "author"
                    // with hits {1: "Author", 2: "Authority"} adds only id 1.
                    parsedTerms.Terms.Add(parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].First(X => X.Value.ToLower().Equals(wildedQuery[0].Escaped ? Regexes.UnscapeString(wildedQuery[0].Token.ToLower()) : wildedQuery[0].Token.ToLower())).Key);
                    manager.TermSubset.UnionWith(manager.Book.MetaContent.GetTermsForField(parsedTerms.Terms));
                }
                else
                {
                    parseState |= ParseResult.MOD;
                }
            }
            else if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
            {
                // A single prefix hit counts only if it equals the name ignoring case; a lone
                // longer hit such as "Authority" for "author" gives MOD.
                if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Escaped ? Regexes.UnscapeString(wildedQuery[0].Token.ToLower()) : wildedQuery[0].Token.ToLower()))
                {
                    parseState |= ParseResult.MATCH | ParseResult.WILD;
                    parsedTerms.Terms.Add(parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].First().Key);
                    manager.TermSubset.UnionWith(manager.Book.MetaContent.GetTermsForField(parsedTerms.Terms));
                }
                else
                {
                    parseState |= ParseResult.MOD;
                }
            }
        }

        // No hits at all: the token is marked EXCLUDE, its QueryTokens widen to every remaining
        // raw token and the cursor jumps to the end, so nothing after an unknown name is parsed.
        if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
        {
            parseState |= ParseResult.EXCLUDE;
            parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR);
            newqtCTR = manager.rawTokens.Count;
        }

        activeTerm = parsedTerms.QueryTokens;
        // The ComplexToken was built with only the inherited state; the final state with MATCH,
        // WILD, MOD or EXCLUDE is written here, after the token is already in formattedTokens.
        parsedTerms.ParseState = parseState;
        queryTokenCTR = newqtCTR; ;
    }

    /// <summary>
    /// Parses the term after a field name against the book's term metadata, keeping only ids
    /// already in manager.TermSubset. It sets flags only; unlike ParseFieldName it adds nothing to
    /// Terms or TermSubset.
    /// </summary>
    public static void ParseFieldTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
    {
        // The term ends at the first following token whose type has no bits other than METAWORD.
        const TOKENTYPE PARSE_OFF_VAL = ~TOKENTYPE.METAWORD;

        ParseResult parseState = manager.formattedTokens.Last().ParseState & ParseResult.InheritMask;
        ComplexToken parsedTerms = null;
        int newqtCTR = 0;
        // The scan is bounded by the raw token count; newqtCTR becomes the index of the stopping
        // token.
        for (int tokenCTR = queryTokenCTR + 1; tokenCTR < manager.rawTokens.Count; ++tokenCTR)
        {
            if ((manager.rawTokens[tokenCTR].Type & PARSE_OFF_VAL) == 0)
            {
                parsedTerms = new(manager.rawTokens.GetRange(queryTokenCTR, tokenCTR - queryTokenCTR), parseState);
                manager.formattedTokens.Add(parsedTerms);
                newqtCTR = tokenCTR;
                break;
            }
        }

        if (TokenWild(parsedTerms.QueryTokens))
        {
            // Results outside TermSubset are dropped, so a term counts only if it belongs to a
            // field matched earlier; with an empty TermSubset nothing survives and the term is
            // excluded below.
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaContent.ResolveTermTermList(parsedTerms.QueryTokens)
                .Where(x => manager.TermSubset.Contains(x.Id))
                .ToDictionary(X => X.Id, X => X.Value));
            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
            {
                parseState |= ParseResult.MATCH;
            }
        }
        else
        {
            var wildedQuery = parsedTerms.QueryTokens.ToList();
            wildedQuery.Add(new QueryToken("*", TOKENTYPE.METAWILD));
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaContent.ResolveTermTermList(wildedQuery)
                .Where(x => manager.TermSubset.Contains(x.Id))
                .ToDictionary(X => X.Id, X => X.Value));

            // With several hits the first token must equal a value exactly, case included, and is
            // not unescaped; with a single hit the comparison ignores case.
            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
                parseState |= (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].ContainsValue(wildedQuery[0].Token) ? ParseResult.MATCH | ParseResult.WILD : ParseResult.MOD);
            else if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
                parseState |= (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Token.ToLower()) ? ParseResult.MATCH | ParseResult.WILD : ParseResult.MOD);
        }

        // As with names, an unresolved term is marked EXCLUDE and consumes the rest of the query.
        if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
        {
            parseState |= ParseResult.EXCLUDE;
            parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR);
            newqtCTR = manager.rawTokens.Count;
        }
        activeTerm = parsedTerms.QueryTokens;
        parsedTerms.ParseState = parseState;
        queryTokenCTR = newqtCTR;
    }

    #endregion 

    #region Group

    /// <summary>
    /// Field-mode separators take the command-mode path, which receives this call's cursor and
    /// activeTerm by reference.
    /// </summary>
    internal static void ParseFieldFieldingSeperate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm) => ParseCMDFieldingSeperate(manager, ref queryTokenCTR, ref activeTerm);

    #endregion

    #region Paren
    /// <summary>
    /// Opens a group. The group's fields must match and the paren itself is not highlighted; after
    /// a matched token the group is also joined to it with an implicit AND. A DOT right after the
    /// paren is consumed with it.
    /// </summary>
    internal static void ParseLParen(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
    {
        int consumed = 1;
        ComplexToken parsedTerms = new(ParseResult.InheritMask);

        if (manager.formattedTokens.Count > 0)
        {
            parsedTerms.ParseState &= manager.formattedTokens.Last().ParseState;
            // Only the previous token's MATCH bit decides whether the group is ANDed on; the
            // inherited flags are kept in both branches.
            if ((manager.formattedTokens.Last().ParseState & ParseResult.MATCH) == ParseResult.MATCH)
            {
                // ANDEQ is OR'd into the paren's type, so the token keeps its own bits as well.
                manager.rawTokens[queryTokenCTR].Type |= TOKENTYPE.ANDEQ;//set as and
                parsedTerms.ParseState |= ParseResult.HIGHLIGHTIGNORE | ParseResult.FIELDMUSTMATCH | ParseResult.HIGHLIGHTMUSTMATCH;
            }
            else
                parsedTerms.ParseState |= ParseResult.HIGHLIGHTIGNORE | ParseResult.FIELDMUSTMATCH;
        }
        else
            parsedTerms.ParseState = ParseResult.HIGHLIGHTIGNORE | ParseResult.FIELDMUSTMATCH;

        // Reads one token past the paren with no bounds check; with a DOT next, consumed becomes 2
        // and the slice and cursor step cover both tokens.
        if (manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.DOT)
            consumed += 1;

        parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, consumed);
        // A paren is not a term, so activeTerm is cleared.
        activeTerm = [];
        queryTokenCTR += consumed;
        manager.formattedTokens.Add(parsedTerms);
    }

    /// <summary>
    /// Closes a group and marks its terms as required. The token after it decides whether the group
    /// stands as a match or is joined to the next term with an implicit AND. Needs a previous
    /// formatted token.
    /// </summary>
    internal static void ParseRParen(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
    {
        ComplexToken parsedTerms = new ComplexToken(ParseResult.InheritMask);
        parsedTerms.ParseState &= manager.formattedTokens.Last().ParseState;
        int consumed = 1;

        // EOQ, an operator, DOT or another closing paren after the group means nothing is joined,
        // so the group gets TERMMUSTMATCH with MATCH.
        if (manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.EOQ || 
            (manager.rawTokens[queryTokenCTR + consumed].Type & (TOKENTYPE.ANDEQ | TOKENTYPE.OREQ | TOKENTYPE.NOTEQ)) > 0 ||
            manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.DOT ||
            manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.HRPAREN ||
            manager.rawTokens[queryTokenCTR + consumed].Type == TOKENTYPE.RPAREN)
        {
            // Recomputes the inherited state already set at construction; the value is the same.
            parsedTerms.ParseState = ParseResult.InheritMask & manager.formattedTokens.Last().ParseState;
            parsedTerms.ParseState |= ParseResult.TERMMUSTMATCH | ParseResult.MATCH;
        }
        else
        {
            parsedTerms.ParseState = ParseResult.InheritMask & manager.formattedTokens.Last().ParseState;
            // Any other next token: ANDEQ is OR'd into the paren's type, keeping its own bits,
            // whereas ParseSpace replaces a space's type outright.
            manager.rawTokens[queryTokenCTR].Type |= TOKENTYPE.ANDEQ;
            parsedTerms.ParseState |= (ParseResult.TERMMUSTMATCH | ParseResult.HIGHLIGHTMUSTMATCH);
        }

        parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, consumed);
        activeTerm = [];
        queryTokenCTR += consumed;
        manager.formattedTokens.Add(parsedTerms);
    }
    #endregion

    #region Highlight

    /// <summary>
    /// Follows ParseFieldName's flow but resolves against the book's user highlight metadata and
    /// widens TermSubset with the terms of the matched highlights.
    /// </summary>
    public static void ParseHighlightName(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
    {
        // The name stops at the first token whose type has no bits other than HIGHLIGHTWORD.
        const TOKENTYPE PARSE_OFF_VAL = ~TOKENTYPE.HIGHLIGHTWORD; ;

        ParseResult parseState = ParseResult.NULL;
        parseState |= manager.formattedTokens.Last().ParseState & ParseResult.InheritMask;
        ComplexToken parsedTerms = null;
        int newqtCTR = 0;
        int tokenCTR = queryTokenCTR + 1;
        while (queryTokenCTR < manager.rawTokens.Count)
        {
            if ((manager.rawTokens[tokenCTR].Type & PARSE_OFF_VAL) == 0)
            {
                parsedTerms = new(manager.rawTokens.GetRange(queryTokenCTR, tokenCTR - queryTokenCTR), parseState);
                manager.formattedTokens.Add(parsedTerms);
                newqtCTR = tokenCTR;
                break;
            }
            ++tokenCTR;
        }

        // A wildcard name takes every returned highlight id.
        if (TokenWild(parsedTerms.QueryTokens))
        {
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaUserContent.ResolveHighlightTermList(parsedTerms.QueryTokens)
                .ToDictionary(X => X.Id, X => X.Value));
            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
            {
                parseState |= ParseResult.MATCH;
                parsedTerms.Terms.UnionWith(parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Keys);
                manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForHighlight(parsedTerms.Terms));
            }
        }
        else
        {
            var wildedQuery = parsedTerms.QueryTokens.ToList();
            wildedQuery.Add(new QueryToken("*", TOKENTYPE.METAWILD));
            // Without a wildcard, a trailing "*" on a copy of the tokens makes a prefix lookup.
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaUserContent.ResolveHighlightTermList(wildedQuery)
                .ToDictionary(X => X.Id, X => X.Value));
            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
            {
                if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Any(X => X.Value.ToLower().Equals(wildedQuery[0].Escaped ? Regexes.UnscapeString(wildedQuery[0].Token.ToLower()) : wildedQuery[0].Token.ToLower())))
                {
                    parseState |= ParseResult.MATCH | ParseResult.WILD;
                    // Unlike ParseFieldName, an exact hit among several adds every hit's id to
                    // Terms; with hits {1: "Red", 2: "Reddish"} and name "red", ids 1 and 2 are
                    // added and both highlights' terms join TermSubset.
                    parsedTerms.Terms.UnionWith(parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Keys);
                    manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForHighlight(parsedTerms.Terms));
                }
                else
                {
                    parseState |= ParseResult.MOD;
                }
            }
            else if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
            {
                // A single hit must equal the name ignoring case; otherwise the state gets MOD.
                if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Escaped ? Regexes.UnscapeString(wildedQuery[0].Token.ToLower()) : wildedQuery[0].Token.ToLower()))
                {
                    parseState |= ParseResult.MATCH | ParseResult.WILD;
                    parsedTerms.Terms.UnionWith(parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Keys);
                    manager.TermSubset.UnionWith(manager.Book.MetaUserContent.GetTermsForHighlight(parsedTerms.Terms));
                }
                else
                {
                    parseState |= ParseResult.MOD;
                }
            }
        }

        // No highlight found: EXCLUDE, the token swallows the rest of the query and the cursor
        // moves to the end.
        if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
        {
            parseState |= ParseResult.EXCLUDE;
            parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR);
            newqtCTR = manager.rawTokens.Count;
        }

        activeTerm = parsedTerms.QueryTokens;
        parsedTerms.ParseState = parseState;
        queryTokenCTR = newqtCTR;
    }

    /// <summary>
    /// Parses the term after a highlight name against the user highlight term metadata, keeping
    /// only ids in TermSubset; it sets flags only and adds nothing to Terms.
    /// </summary>
    public static void ParseHighlightTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
    {
        // The term ends at the first token whose type has no bits other than METAWORD.
        const TOKENTYPE PARSE_OFF_VAL = ~TOKENTYPE.METAWORD;

        ParseResult parseState = manager.formattedTokens.Last().ParseState & ParseResult.InheritMask;
        ComplexToken parsedTerms = null;
        int newqtCTR = 0;
        int tokenCTR = queryTokenCTR + 1;
        while (queryTokenCTR < manager.rawTokens.Count)
        {
            if ((manager.rawTokens[tokenCTR].Type & PARSE_OFF_VAL) == 0)
            {
                parsedTerms = new(manager.rawTokens.GetRange(queryTokenCTR, tokenCTR - queryTokenCTR) ,parseState);
                manager.formattedTokens.Add(parsedTerms);
                newqtCTR = tokenCTR;
                break;
            }
            ++tokenCTR;
        }

        if (TokenWild(parsedTerms.QueryTokens))
        {
            // Filtering by TermSubset ties the term to highlights matched by an earlier
            // ParseHighlightName.
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaUserContent.ResolveHighlightTermTermList(parsedTerms.QueryTokens)
                .Where(x => manager.TermSubset.Contains(x.Id))
                .ToDictionary(X => X.Id, X => X.Value));
            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 0)
            {
                parseState |= ParseResult.MATCH;
            }
        }
        else
        {
            var wildedQuery = parsedTerms.QueryTokens.ToList();
            wildedQuery.Add(new QueryToken("*", TOKENTYPE.METAWILD));
            parsedTerms.RelatedTermsForRangeGrouping.Add(manager.RangeId,
                manager.Book.MetaUserContent.ResolveHighlightTermTermList(wildedQuery)
                .Where(x => manager.TermSubset.Contains(x.Id))
                .ToDictionary(X => X.Id, X => X.Value));
            // Several hits need an exact, case-sensitive match of the first token; a single hit is
            // compared ignoring case; neither case unescapes the token.
            if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count > 1)
                parseState |= (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].ContainsValue(wildedQuery[0].Token) ? ParseResult.MATCH | ParseResult.WILD : ParseResult.MOD);
            else if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 1)
                parseState |= (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].First().Value.ToLower().Equals(wildedQuery[0].Token.ToLower()) ? ParseResult.MATCH | ParseResult.WILD : ParseResult.MOD);
        }

        // An unresolved term is marked EXCLUDE and takes every remaining raw token, ending the
        // parse.
        if (parsedTerms.RelatedTermsForRangeGrouping[manager.RangeId].Count == 0)
        {
            parseState |= ParseResult.EXCLUDE;
            parsedTerms.QueryTokens = manager.rawTokens.GetRange(queryTokenCTR, manager.rawTokens.Count - queryTokenCTR);
            newqtCTR = manager.rawTokens.Count;
        }

        activeTerm = parsedTerms.QueryTokens;
        parsedTerms.ParseState = parseState;
        queryTokenCTR = newqtCTR;
    }

    /// <summary>
    /// Highlight-mode separators share ParseCMDFieldingSeperate, which advances this caller's
    /// cursor through the shared reference.
    /// </summary>
    internal static void ParseHighlightFieldingSeperate(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm) => ParseCMDFieldingSeperate(manager, ref queryTokenCTR, ref activeTerm);

    #endregion

}
