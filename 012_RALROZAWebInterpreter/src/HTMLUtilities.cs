using Newtonsoft.Json.Linq;
using System;
using System.Text;

namespace RALROZA.WebInterpreter
{
    public static class HTMLUtilities
    {
        #region HTMLUI Newtonsoft version

        /// <summary>
        /// Convert a JObject to its string representation.
        /// This is safe for injection into string-based javascript, but javscript is geared to
        /// "handle" data and JObject representations should not be emitted if that is possible
        /// since it is extra overhead to parse / escape.
        /// </summary>
        /// <returns>The stringified JObject.</returns>
        /// <param name="jObject">JOBject.</param>
        /// <param name="ReplaceSlash">If set to <c>true</c> replace slash.</param>
        public static string Stringify(this JObject jObject, bool ReplaceSlash = true)
        {
            return Escape(jObject.ToString(), ReplaceSlash);
        }

        public static string Strignify(this JArray jarray, bool ReplaceSlash = true)
        {
            return Escape(jarray.ToString(), ReplaceSlash);
        }

        /// <summary>
        /// Prepares text for a single-quoted JavaScript string. Slashes are doubled before quotes
        /// are escaped so the added escapes are not doubled again: "a'b\c" becomes "a\'b\\c".
        /// </summary>
        public static string Escape(string message, bool ReplaceSlash = true)
        {
            var sb = new StringBuilder(message);

            sb.Replace('\n', ' ');

            // Passing false leaves existing JSON escapes such as \" as they are, so they still act
            // as JavaScript escapes.
            if (ReplaceSlash)
            {
                sb.Replace(@"\", @"\\");
            }

            sb.Replace("\'", "\\'");
            sb.Replace('\r', ' ');
            return sb.ToString();
        }

        /// <summary>
        /// Escapes the search query by removing newlines, tabs and brackets.
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="query">Query.</param>
        public static string EscapeSearchQuery(string query)
        {
            // Brackets become spaces as well as whitespace, so "[x]\ty" becomes " x  y".
            var sb = new StringBuilder(query);
            sb.Replace('\n', ' ');
            sb.Replace('\t', ' ');
            sb.Replace('\r', ' ');
            sb.Replace('[', ' ');
            sb.Replace(']', ' ');
            return sb.ToString();
        }
        #endregion

        #region CSS

        /// <summary>
        /// Returns the CSS for the provided scope; it is currently left unchanged.
        /// </summary>
        /// <returns>the CSS.</returns>
        /// <param name="scope">Element to scope the CSS to.</param>
        /// <param name="cssSource">The CSS to update.</param>
        public static string ScopeCSS(string scope, string cssSource)
        {
            return cssSource;
        }
        #endregion
    }
}
