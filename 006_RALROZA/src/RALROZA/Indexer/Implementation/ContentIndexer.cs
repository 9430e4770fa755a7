/*
 * Turns an XML document into a flat list of lowercased words and records where each word and each
 * matched field falls in that list. Index(string) resets every collection, then walks the markup
 * with a reader. Text nodes are split using the tokenizer's pattern, and elements that the field
 * matcher names become fields whose subtrees are read by recursive calls. A stack of open field
 * names is shared across that recursion, so a word inside nested fields is credited to each of
 * them, and an outer field's range also spans the words of its inner fields.
 */
using RALROZA.Common;
using RALROZA.Indexer.Interfaces;
using RALROZA.Utility;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;

namespace RALROZA.Indexer.Implementation
{
    public class ContentIndexer : IIndexer
    {
        protected IIndexTokenizer tokenizer;
        protected FieldMatcherDelegate fieldMatcher;

        protected List<string> terms;
        protected Dictionary<string, List<int>> contentMeta; // <string term,  List<int> termLocationInGlobalDocumentTermList>
        protected Dictionary<string, List<ContentRange>> fieldMeta; // <string field,  List<ContentRange>>
        protected Dictionary<string, List<string>> fieldTerms;  // <string field,   List<term>>

        public List<string> Terms => terms;
        public Dictionary<string, List<int>> ContentMeta => contentMeta;
        public Dictionary<string, List<ContentRange>> FieldMeta => fieldMeta;
        public Dictionary<string, List<string>> FieldTermMeta => fieldTerms;

        public ContentIndexer(IIndexTokenizer tokenizer, FieldMatcherDelegate matcher)
        {
            this.tokenizer = tokenizer;
            this.fieldMatcher = matcher;
        }

        /// <summary>
        /// Each call replaces the collections built by the previous call, so the properties reflect
        /// only the last content indexed. The content is read as markup, so tags in it become
        /// elements that the field matcher can pick.
        /// </summary>
        public void Index(string content)
        {
            terms = new List<string>();
            // Keys compare ignoring case, although every key added is already lowercased.
            contentMeta = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
            fieldMeta = new Dictionary<string, List<ContentRange>>();
            fieldTerms = new Dictionary<string, List<string>>();

            using (XmlTextReader docReader = new XmlTextReader(new StringReader(content)))
            {
                // Character references are expanded into text values, and with a null XmlResolver
                // no external resources are loaded.
                docReader.EntityHandling = EntityHandling.ExpandCharEntities;
                docReader.XmlResolver = null;

                XmlReaderSettings rs = new XmlReaderSettings();
                rs.CheckCharacters = false;
                rs.CloseInput = true;
                // Auto conformance lets the content be a fragment with several top-level nodes,
                // and dropping comments and processing instructions keeps their text from being
                // tokenized.
                rs.ConformanceLevel = ConformanceLevel.Auto;
                rs.IgnoreComments = true;
                rs.IgnoreProcessingInstructions = true;

                XmlReader reader = XmlReader.Create(docReader, rs);

                Index(reader, new Stack());

                reader.Close();
                docReader.Close();
            }
        }

        protected void Index(XmlReader reader, Stack fieldContext)
        {
            var TermRegex = new Regex(tokenizer.TokenRegexPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    // Example: if two words were read earlier and the text is "Red red", then red
                    // is appended twice to Terms and positions 2 and 3 are recorded under red.
                    case XmlNodeType.Text:
                        MatchCollection words = TermRegex.Matches(reader.Value);
                        foreach (Match word in words)
                        {
                            var currentTerm = word.Value.ToLowerInvariant();

                            terms.Add(currentTerm);

                            if (contentMeta.ContainsKey(currentTerm) == false)
                            {
                                contentMeta.Add(currentTerm, new List<int>());
                            }

                            // Positions are 0-based, the word's index in Terms, like the field
                            // ranges.
                            contentMeta[currentTerm].Add(terms.Count - 1);

                            // The word is credited once to every field that is currently open,
                            // inner and outer alike.
                            foreach (var ctx in fieldContext)
                            {
                                var f = ctx as string;

                                if (fieldTerms.ContainsKey(f) && fieldTerms[f].Contains(currentTerm) == false)
                                {
                                    fieldTerms[f].Add(currentTerm);
                                }
                            }
                        }
                        break;

                    case XmlNodeType.Element:
                        // The matcher inspects the reader while it sits on the start tag. A null
                        // or empty name means the element is not a field, and its text is then
                        // tokenized by this same loop as ordinary content.
                        var fieldName = fieldMatcher(reader);
                        if (string.IsNullOrEmpty(fieldName) == false)
                        {
                            var range = new ContentRange();
                            // Start is built from the index that the field's first word will take,
                            // and the End set here is provisional until the subtree has been read.
                            range.Start = new Position(Terms.Count, 0);
                            range.End = new Position(Terms.Count, Terms.Count > 0 ? Terms.Last().Length : 0);

                            fieldContext.Push(fieldName);

                            if (fieldTerms.ContainsKey(fieldName) == false)
                            {
                                fieldTerms.Add(fieldName, new List<string>());
                            }

                            // ReadSubtree limits the recursive walk to this element, and the first
                            // Read moves onto the element itself. After Close, the outer reader
                            // rests at the element's end, so the loop resumes after the field.
                            using (var subreader = reader.ReadSubtree())
                            {
                                subreader.Read();   //Move into our sub-element
                                Index(subreader, fieldContext);
                                subreader.Close();
                            }

                            // The name is popped only after the subtree is done, so text that
                            // follows the field is not credited to it.
                            fieldContext.Pop();

                            // Example: with 2 words before the field and "ccc dd" inside it, Start
                            // uses index 2 and End becomes index 3 with character 2. A field with
                            // no words gets End index 1, which is below Start.
                            range.End.TermIndex = Terms.Count - 1;
                            range.End.TermCharacterIndex = Terms.Count > 0 ? Terms.Last().Length : 0;
                            if (fieldMeta.ContainsKey(fieldName) == false)
                            {
                                fieldMeta.Add(fieldName, new List<ContentRange>());
                            }

                            fieldMeta[fieldName].Add(range);
                        }
                        break;
                }
            }
        }
    }
}
