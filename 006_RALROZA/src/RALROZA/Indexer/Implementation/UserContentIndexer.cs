/*
 * Tokenizes plain user text into the same word list and case-insensitive position map as the
 * markup indexer, but without fields. Index escapes the text with SanitizeXMLContent and wraps it
 * in a single root element, so any tags the user typed stay literal characters. The reader then
 * decodes those escapes, and only text nodes are tokenized. FieldMeta and FieldTermMeta throw
 * NotSupportedException.
 */
using Indexer;
using RALROZA.Common;
using RALROZA.Indexer.Interfaces;
using RALROZA.Utility;
using System.Text.RegularExpressions;
using System.Xml;

namespace RALROZA.Indexer.Implementation
{
    public class UserContentIndexer : IIndexer
    {
        private IIndexTokenizer tokenizer;

        private List<string> terms;
        private Dictionary<string, List<int>> contentMeta;

        public List<string> Terms => terms;
        public Dictionary<string, List<int>> ContentMeta => contentMeta;

        public Dictionary<string, List<ContentRange>> FieldMeta => throw new NotSupportedException();
        public Dictionary<string, List<string>> FieldTermMeta => throw new NotSupportedException();

        public UserContentIndexer(IIndexTokenizer tokenizer)
        {
            this.tokenizer = tokenizer;
        }

        /// <summary>
        /// Each call replaces Terms and ContentMeta with fresh collections.
        /// </summary>
        public void Index(string content)
        {
            terms = new List<string>();
            contentMeta = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

            // Example: "Tom & Jerry<b>" becomes "<xml>Tom &amp; Jerry&lt;b&gt;</xml>", which reads
            // back as the text "Tom & Jerry<b>" and gives the terms tom, jerry and b at positions
            // 0, 1 and 2.
            using (XmlTextReader docReader = new XmlTextReader(new StringReader($"<xml>{SimpleIndexer.SanitizeXMLContent(content)}</xml>")))
            {
                docReader.EntityHandling = EntityHandling.ExpandCharEntities;

                XmlReaderSettings rs = new XmlReaderSettings();
                rs.CheckCharacters = false;
                rs.CloseInput = true;
                rs.ConformanceLevel = ConformanceLevel.Auto;
                rs.IgnoreComments = true;
                rs.IgnoreProcessingInstructions = true;

                XmlReader reader = XmlReader.Create(docReader, rs);

                Index(reader);

                reader.Close();
                docReader.Close();
            }
        }

        private void Index(XmlReader reader)
        {
            // Symbols such as &, < and > fall outside the pattern, so they separate words and are
            // never stored as terms.
            var TermRegex = new Regex(tokenizer.TokenRegexPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
            
            while (reader.Read())
            {
                switch(reader.NodeType)
                {
                    case XmlNodeType.Text:
                        MatchCollection words = TermRegex.Matches(reader.Value);
                        foreach (Match word in words)
                        {
                            var currentTerm = word.Value.ToLowerInvariant();
                            if (contentMeta.ContainsKey(currentTerm) == false)
                                contentMeta.Add(currentTerm, new List<int>());

                            // Recorded before terms.Add, so positions are 0-based and equal the
                            // word's index in Terms.
                            contentMeta[currentTerm].Add(terms.Count);

                            terms.Add(currentTerm);
                        }
                        break;
                }
            }
        }
    }
}
