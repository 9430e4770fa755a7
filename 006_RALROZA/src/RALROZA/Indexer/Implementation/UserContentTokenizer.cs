/*
 * Supplies the same token pattern for user text: runs of ASCII letters, digits and listed accented
 * Latin letters, with anything else separating words.
 */
using RALROZA.Indexer.Interfaces;

namespace RALROZA.Indexer.Implementation
{
    public class UserContentTokenizer : IIndexTokenizer
    {
        #region Constructors
        public UserContentTokenizer() { }
        #endregion

        #region IIndexTokenizer
        public string TokenRegexPattern { get { return @"[a-zA-Z\d\u00c0-\u00d6\u00d8-\u00F6\u00F8-\u024F]+"; } }
        #endregion
    }
}
