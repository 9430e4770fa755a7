using System.Collections.Generic;
using System.Text;

using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Model.sqlitenet
{
    /// <summary>
    /// Turns the query tokens of one term or name into a LIKE pattern (ESCAPE '\'): a wildcard
    /// token matches any run of characters, the other tokens match as typed (escapes removed).
    /// </summary>
    public static class QueryTokenPattern
    {
        public const string LikeClause = " LIKE ? ESCAPE '\\'";

        public static string ToLike(IEnumerable<IQueryToken> tokens)
        {
            var sb = new StringBuilder();
            foreach (var token in tokens)
            {
                if (!token.Escaped && (token.Type & TOKENTYPE.WILD) > 0)
                {
                    sb.Append('%');
                    continue;
                }
                foreach (var c in token.Escaped ? token.Token.UnscapeString() : token.Token ?? "")
                {
                    if (c == '%' || c == '_' || c == '\\')
                        sb.Append('\\');
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
