using System.Text.RegularExpressions;

namespace RALROZA.Utility
{
    /// <summary>
    /// Escaping of query text: a backslash makes the next character literal.
    /// </summary>
    public static class Regexes
    {
        public static string EscapeString(string text)
        {
            return Regex.Replace(text, @"[()\[\]:@/^&|#<>~*?""\\\s]", @"\$&");
        }

        public static string UnscapeString(this string text)
        {
            return Regex.Replace(text, @"\\(.)", "$1", RegexOptions.Singleline);
        }
    }
}
