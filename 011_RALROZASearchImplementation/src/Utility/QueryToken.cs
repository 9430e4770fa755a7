/*
 * Holds one raw query token; the constructor sets only text and type, so Escaped stays false until
 * a caller sets it.
 */
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Utility
{
    /// <summary>
    /// One raw token of a query.
    /// </summary>
    public class QueryToken : IQueryToken
    {
        public string Token { get; set; }
        public TOKENTYPE Type { get; set; }
        public bool Escaped { get; set; }

        public QueryToken(string token, TOKENTYPE type)
        {
            Token = token;
            Type = type;
        }
    }
}
