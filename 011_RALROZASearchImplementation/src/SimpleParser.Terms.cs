using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Search.Implementation;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation
{
    static partial class SimpleParser
    {
        /// <summary>
        /// Groups the TERMPART tokens of a free-text term and resolves them against the book's
        /// terms. A term without a wildcard is looked up as a prefix; the compiler keeps only the
        /// exact word when several match. A term that matches nothing still parses; it simply
        /// finds no headers.
        /// </summary>
        internal static void ParseTerm(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm)
        {
            ParseResult state = manager.formattedTokens.Count > 0 ? manager.formattedTokens.Last().ParseState & ParseResult.CLEAN : ParseResult.NULL;

            int endRange = queryTokenCTR + 1;
            while (endRange < manager.rawTokens.Count && (manager.rawTokens[endRange].Type & TOKENTYPE.TERMPART) != 0)
            {
                endRange++;
            }
            ComplexToken curToken = new ComplexToken(manager.rawTokens.GetRange(queryTokenCTR, endRange - queryTokenCTR), state);
            manager.formattedTokens.Add(curToken);

            List<IQueryToken> query = curToken.QueryTokens;
            if (!TokenWild(query))
            {
                query = query.ToList();
                query.Add(new QueryToken("*", TOKENTYPE.WILD));
            }
            // The typed word comes first among its prefix matches, as the proximity readers take
            // the first one.
            var typed = string.Concat(curToken.QueryTokens.Select(X => X.Escaped ? X.Token.UnscapeString() : X.Token));
            curToken.RelatedTermsForRangeGrouping.Add(manager.RangeId, manager.Book.Content.MatchTerms(query).OrderBy(X => X.Value != typed).ToDictionary(X => X.Id, X => X.Value));

            state |= ParseResult.SUCCESSFULL_TERM;

            activeTerm = curToken.QueryTokens;
            curToken.ParseState = state;
            queryTokenCTR = endRange;
        }
    }
}
