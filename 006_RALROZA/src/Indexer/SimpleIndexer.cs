using Indexer;
using RALROZA.Indexer.Interfaces;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Xml;

namespace Indexer
{
    public class SimpleIndexer : ISimpleIndexer
    {

        /// <summary>
        /// InitialTermList is copied, so ids added during indexing never change the caller's
        /// dictionary. Seeding from an earlier list keeps each known word's id the same across
        /// versions.
        /// </summary>
        public SimpleIndexer(Dictionary<string, int> InitialTermList, string RegexPatternForTokenizer) {
            _UniqueTerms = new Dictionary<string, int>(InitialTermList);
            _VersionSpecficTerms = new Dictionary<string, int>();
            _TermLookup = new Dictionary<int, string>();

            // These read-only wrappers are views over the live dictionaries, so ids added later in
            // Index show up through them.
            VersionSpecficTerms = new ReadOnlyDictionary<string, int>(_VersionSpecficTerms);
            UniqueTerms = new ReadOnlyDictionary<string, int>(_UniqueTerms);
            TermLookup = new ReadOnlyDictionary<int, string>(_TermLookup);


            // IgnoreCase only widens what the pattern matches. Ids are keyed by the lower-cased
            // match, so case never splits one word into two.
            RegexWord = new Regex(RegexPatternForTokenizer, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

            InitializeContentReader();
        }
        private Dictionary<string, int> _UniqueTerms;
        private Dictionary<string, int> _VersionSpecficTerms;
        private Dictionary<int, string> _TermLookup;


        private Regex RegexWord;

        private XmlDocument contentContainer;

        public ReadOnlyDictionary<string, int> UniqueTerms
        {
            get;
            private set;
        }

        public ReadOnlyDictionary<string, int> VersionSpecficTerms
        {
            get;
            private set;
        }

        public ReadOnlyDictionary<int, string> TermLookup {
            get; 
            private set;
        }
        //Index will take content and a ref to a int list
        //Then we take list of ints and append new int for each term found
        //Return the number of terms appened
        public int IndexString(List<int> appendingOrderedContent, string text)
        {
            if (contentContainer == null)
            {
                InitializeContentReader();
            }

            // Escapes any & that does not start an entity (letters then ;, or # plus three digits
            // then ;), so that setting InnerXml below does not fail on a bare ampersand.
            var innerXml = Regex.Replace(text.Replace("&nbsp;", " "), @"&(?!(\w*;|#[0-9]{3};))", "&amp;").Trim();
            // Every < is escaped, so tags in the text become literal characters rather than child
            // elements. The text read back from InnerText, entities decoded, is what gets tokenized.
            contentContainer.DocumentElement.InnerXml = innerXml.Replace("<", "&lt;"); //Set the incoming string to the document and it will parse it out
            
            return Index(appendingOrderedContent, contentContainer.DocumentElement.InnerText);
        }

        public int IndexXMLTextNode(List<int> appendingOrderedContent, XmlReader reader)
        {
            return Index(appendingOrderedContent, reader.Value);
        }

        //You can override the way that this function works on a per implementation basis
        //To change how the indexer takes in a string and then generates its output
        protected virtual int Index(List<int> appendingOrderedContent, string text)
        {
            //First get the word list from the content text
            MatchCollection words = RegexWord.Matches(text);
            foreach (Match word in words)
            {
                //Determine what we are going to track this as
                //For case insensitive we just lowercase the matched word, 
                //otherwise we would track it by its word.value, not supported right now
                //Dont want to modify the content of the document unless we are trimming white spaces etc
                var currentTerm = word.Value.ToLowerInvariant();

                if (UniqueTerms.ContainsKey(currentTerm) == false)
                {
                    // A new id is Count + 1. With a seed list of ids 1..3, the next new word gets
                    // 4. This only stays unique when the seed ids run 1..n with no gaps.
                    _UniqueTerms.Add(currentTerm, UniqueTerms.Count + 1);
                }

                var pos = UniqueTerms[currentTerm];

                // VersionSpecficTerms and TermLookup hold only the words seen by this instance,
                // keyed by their global id. Each word is added once, on first sight.
                if (VersionSpecficTerms.ContainsKey(currentTerm) == false)
                {
                    _VersionSpecficTerms.Add(currentTerm, pos);
                    _TermLookup.Add(pos, currentTerm);   
                }

                // One id is appended per match, in text order, so repeated words repeat their id.
                appendingOrderedContent.Add(pos);

            }

            // This is the number of ids appended, not the number of distinct words.
            return words.Count;
        }

        private void InitializeContentReader()
        {
            contentContainer = new XmlDocument();
            // An empty root element that IndexString reuses to hold each incoming string.
            contentContainer.LoadXml("<xml></xml>");
        }

        /// <summary>
        /// Sanitize the input string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string SanitizeXMLContent(string input)
        {
            //blow up in &, and replace it with &amp;
            return input.Replace("&nbsp;", " ")
                .Replace("&", "&amp;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;")
                .Replace("'", "&apos;");
        }
    }
}
