/*
 * Builds a throwaway book in a temp folder from five XHTML sections, then runs queries against it
 * and checks which header ids come back and in what order. The constructor tokenizes each section
 * with ContentIndexer and maps the terms to ids through the shared SimpleIndexer. It writes
 * headers, spine, documents, term lists and title-field ranges through IContentGen, and loads the
 * book only after the writer is disposed. The Search helper runs the ParseEngine and
 * SearchResultsManager path. Dispose releases the book and deletes the folder.
 */
using System.Reflection;
using Indexer;
using RALROZA.Common;
using RALROZA.Indexer.Implementation;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Model.sqlitenet.Book;
using RALROZA.Search.Implementation;
using RALROZA.Utility.Enums;
using Xunit;

namespace RALROZA.Tests
{
    /// <summary>
    /// Parts 006 and 011: XHTML sections indexed by ContentIndexer into a book through the
    /// content store's write side, the book opened, and queries run through ParseEngine,
    /// SearchResultsManager and SearchManager.
    /// </summary>
    public class SearchTests : IDisposable
    {
        /// <summary>
        /// A logger that drops everything.
        /// </summary>
        public class NullLog : DispatchProxy
        {
            /// <summary>
            /// Members returning bool get false and all others get null, so the logger stays silent
            /// and reports itself as off.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.ReturnType == typeof(bool) ? false : null;
        }

        /// <summary>
        /// DispatchProxy.Create routes every ILogManager call to NullLog.Invoke.
        /// </summary>
        private static readonly ILogManager Log = DispatchProxy.Create<ILogManager, NullLog>();
        /// <summary>
        /// The same key both writes the content file and opens the book in LoadBook.
        /// </summary>
        private const string Key = "search-test-key";

        // Header 1 holds 2 and 3, and 3 holds 5; 4 is a second top-level header. Titles are h1 fields.
        private static readonly (int Id, int Parent, string Xhtml)[] Sections =
        {
            (1, 0, "<html><body><h1>Animals</h1><p>Animals of the red forest.</p></body></html>"),
            (2, 1, "<html><body><h1>Foxes</h1><p>The red fox jumps over the lazy dog. A fox is quick.</p></body></html>"),
            (3, 1, "<html><body><h1>Dogs</h1><p>The lazy dog sleeps.</p></body></html>"),
            (5, 3, "<html><body><h1>Puppies</h1><p>Puppies play.</p></body></html>"),
            (4, 0, "<html><body><h1>Birds</h1><p>Birds watch foxes from the red barn, fox and all.</p></body></html>"),
        };

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and book.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "search-" + Guid.NewGuid());
        private readonly IBookClass book;
        /// <summary>
        /// Starts with an empty dictionary, so term ids follow first appearance across sections;
        /// the note test reuses it so its terms extend the same numbering.
        /// </summary>
        private readonly SimpleIndexer simple = new SimpleIndexer(new Dictionary<string, int>(), new ContentTokenizer().TokenRegexPattern);

        public SearchTests()
        {
            // The same pair of guids locates the content file for writing and for LoadBook.
            var versionRef = Guid.NewGuid();
            var titleRef = Guid.NewGuid();
            var factory = new BookClassFactory(folder, Log);
            // Field name to id, with ids starting at 1.
            var fields = new Dictionary<string, int>();
            // Field id to the set of term ids that occur inside that field.
            var fieldTerms = new Dictionary<int, HashSet<int>>();
            // The using block closes the writer before LoadBook opens the file.
            using (IContentGen gen = new RALROZA.Model.sqlitenet.Content.Content(Key, factory.GetPath(versionRef, titleRef, BookClassFactory.ContentFile), Log))
            {
                foreach (var (id, parent, xhtml) in Sections)
                {
                    // A fresh indexer per section keeps Terms and FieldMeta per section; h1
                    // elements become the "title" field.
                    var indexer = new ContentIndexer(new ContentTokenizer(), reader => reader.LocalName == "h1" ? "title" : null);
                    indexer.Index(xhtml);
                    var ids = new List<int>();
                    // The lowercased terms are re-tokenized so each gets a term id, appended in
                    // order.
                    simple.IndexString(ids, string.Join(" ", indexer.Terms));

                    // The first term is the h1 word, e.g. "animals"; the child count gives header
                    // 1 two children, header 3 one child and the rest none.
                    gen.AddHeader(id, parent, indexer.Terms[0], Sections.Count(x => x.Parent == id));
                    gen.AddSpine(id);
                    gen.AddDoc(id, xhtml);
                    gen.AddTermToDoc(id, ids.ToArray());
                    foreach (var field in indexer.FieldMeta)
                    {
                        if (!fields.ContainsKey(field.Key))
                            fields.Add(field.Key, fields.Count + 1);
                        gen.AddFieldRangeToDocs(fields[field.Key], id, field.Value);
                        if (!fieldTerms.ContainsKey(fields[field.Key]))
                            fieldTerms.Add(fields[field.Key], new HashSet<int>());
                        // FieldTermMeta holds field terms as strings; UniqueTerms turns them into
                        // ids.
                        fieldTerms[fields[field.Key]].UnionWith(indexer.FieldTermMeta[field.Key].Select(x => simple.UniqueTerms[x]));
                    }
                }
                // Written after the loop because the term lookup is complete only once every
                // section is indexed.
                gen.AddTerms(simple.TermLookup);
                gen.AddFields(fields.Select(x => new KeyValuePair<int, string>(x.Value, x.Key)));
                foreach (var field in fieldTerms)
                    gen.AddFieldToTerm(field.Key, field.Value);
            }
            book = factory.LoadBook(1, Key, versionRef, titleRef);
        }

        public void Dispose()
        {
            book.DisposeBook();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Returns header ids in rank order; a null filter searches every document.
        /// </summary>
        private List<int> Search(string query, HashSet<int> filter = null)
        {
            var engine = new ParseEngine("", Log, book);
            engine.Parse(query);
            Assert.True(engine.IsValid, query);
            var tokens = engine.ProcessParseEngine(filter ?? new HashSet<int>(book.MetaContent.EveryDoc), CancellationToken.None);
            book.SearchResultsManager.DoSearch(tokens.Item1, tokens.Item2);
            return book.SearchResultsManager.rankedResults.Select(x => x.Id).ToList();
        }

        [Fact]
        public void WordQueryRanksTheHeadersThatHoldIt()
        {
            // Ranked by sqrt(hits / words): "fox" twice in 13 words beats once in 11, "dog" once
            // in 5 beats once in 13.
            Assert.Equal(new[] { 2, 4 }, Search("fox"));
            // sqrt(1/5) ≈ 0.45 beats sqrt(1/13) ≈ 0.28; for fox, sqrt(2/13) ≈ 0.39 beats
            // sqrt(1/11) ≈ 0.30.
            Assert.Equal(new[] { 3, 2 }, Search("dog"));
        }

        /// <summary>
        /// "red" is in 1, 2 and 4, so excluding fox headers 2 and 4 leaves 1; the phrase needs
        /// adjacent words in order, found only in 2; only header 2 has "foxes" in its h1.
        /// </summary>
        [Theory]
        [InlineData("fox*", new[] { 2, 4 })]
        [InlineData("\\fox", new[] { 2, 4 })]
        [InlineData("red fox", new[] { 2, 4 })]
        [InlineData("red & lazy", new[] { 2 })]
        [InlineData("lazy | barn", new[] { 3, 2, 4 })]
        [InlineData("red NT fox", new[] { 1 })]
        [InlineData("NT fox (red)", new[] { 1 })]
        [InlineData("\"red fox\"", new[] { 2 })]
        [InlineData("\"fox red\"", new int[0])]
        [InlineData("[fd title: foxes]", new[] { 2 })]
        public void QueryFormsFindTheRightHeaders(string query, int[] expected)
        {
            // Both sides are sorted because only membership is checked here.
            Assert.Equal(expected.OrderBy(x => x), Search(query).OrderBy(x => x));

            var engine = new ParseEngine("", Log, book);
            engine.Parse(query);
            // The hit count from the engine's own path must equal the number of expected headers.
            Assert.Equal(expected.Length, engine.GetHitsForQuery(new HashSet<int>(book.MetaContent.EveryDoc), CancellationToken.None));
        }

        [Fact]
        public void TocFilterLimitsTheSearchToTheSelectedPart()
        {
            // Selecting 1 brings in 2, 3 and 5; deselecting 2 leaves 1, 3 and 5. The selection
            // must survive a round trip through ToString and Parse.
            var filter = new TOCFilter(book);
            filter.ModifySelections(1, true);
            filter.ModifySelections(2, false);
            var restored = new TOCFilter(book);
            restored.Parse(filter.ToString());

            Assert.Equal(new[] { 1, 3, 5 }, restored.Filter.OrderBy(x => x));
            // "red" occurs in 1, 2 and 4, but only 1 is inside the filter.
            Assert.Equal(new[] { 1 }, Search("red", restored.Filter));

            // The last child of header 1 ends before the next top-level header 4.
            var lastChild = new TOCFilter(book);
            lastChild.ModifySelections(3, true);
            // Selecting 3 brings in its child 5 and stops before 4.
            Assert.Equal(new[] { 3, 5 }, lastChild.Filter.OrderBy(x => x));
        }

        [Fact]
        public void MalformedQueryEndsInTheParseErrorState()
        {
            var engine = new ParseEngine("", Log, book);

            // A leading operator and a dangling operator before ")" both give ParseResult.ALL.
            Assert.Equal(ParseResult.ALL, engine.Parse("& fox"));
            Assert.False(engine.IsValid);
            Assert.Equal(ParseResult.ALL, engine.Parse("fox & )"));
        }

        [Fact]
        public void SearchManagerBuildsRankedHeadersWithExcerptsAndMovesBetweenHits()
        {
            var manager = new SearchManager(book, Log);
            manager.ParseSearch("lazy");
            manager.DoSearch();

            var header = manager.SearchHeaders.First();
            // The path joins lowercased titles from the root, and "lazy" ranks header 3 first.
            Assert.Equal((3, 1, "animals > dogs"), (header.ItemId, header.Rank, header.Path));
            Assert.Equal(new[] { 3, 2 }, manager.SearchHeaders.Select(x => x.ItemId));
            Assert.Equal("dogs the [lazy] dog sleeps", string.Concat(header.Excerpts.Select(x => x.IsHighlight ? "[" + x.Content + "]" : x.Content)));
            // "lazy" is term 2 of "dogs the lazy dog sleeps", and the range ends at character 4,
            // the word's length.
            Assert.Contains(manager.GetHighlightRangesForHeader(book.MetaContent.GetHeader(3)), x => x.Start.TermIndex == 2 && x.End.TermCharacterIndex == 4);
            // The expected values are 3, then 2, then 2.
            Assert.Equal((3, 2, 2), (manager.NextHitDoc(2, false), manager.NextHitDoc(3, true), manager.PrevHitDoc(3, false)));
        }

        [Fact]
        public void NoteIndexedByUserContentIndexerIsFoundByANoteSearch()
        {
            // The note is anchored on document 3 from term 2 to term 3, so note searches return
            // header 3.
            var type = book.UserContent.AddAnnotationType("reminders", "#ffff00");
            var range = book.UserContent.GetAnnotationRangeModel();
            range.DocId = 3;
            range.Start = new Position(2, 0);
            range.End = new Position(3, 0);
            var note = book.UserContent.AddAnnotation("The quick fox is lazy walrus", type.Id, new[] { range });
            var indexer = new UserContentIndexer(new UserContentTokenizer());
            indexer.Index(note.Note);
            var ids = new List<int>();
            // "quick", "fox" and "lazy" reuse book ids, while "walrus" gets a new one.
            simple.IndexString(ids, string.Join(" ", indexer.Terms));
            // The cast gives write access to the annotation index.
            var gen = (IMetaUserContentGen)book.MetaUserContent;
            gen.AddMetaAnnotation(note.Id, ids.ToArray());
            foreach (var id in ids.Distinct())
                gen.AddTermToAnnotation(id, new HashSet<int> { note.Id });

            Assert.Equal(new[] { 3 }, Search("[an reminders: quick]"));
            Assert.Equal(new[] { 3 }, Search("[an reminders: walrus]"));
            // "dog" is in the book but not in the note, so the note search finds nothing.
            Assert.Empty(Search("[an reminders: dog]"));
        }

        [Fact]
        public void ContentIndexerRecordsZeroBasedPositionsAndFieldRanges()
        {
            var indexer = new ContentIndexer(new ContentTokenizer(), reader => reader.LocalName == "b" ? "bold" : null);
            indexer.Index("<p>One <b>two three</b> one</p>");

            Assert.Equal(new[] { "one", "two", "three", "one" }, indexer.Terms);
            // Terms are lowercased, so "One" and "one" share zero-based positions 0 and 3.
            Assert.Equal(new[] { 0, 3 }, indexer.ContentMeta["one"]);
            var range = indexer.FieldMeta["bold"].Single();
            // The bold range runs from term 1 to term 2 and ends at character 5, the length of
            // "three".
            Assert.Equal((1, 2, 5), (range.Start.TermIndex, range.End.TermIndex, range.End.TermCharacterIndex));
            Assert.Equal(new[] { "two", "three" }, indexer.FieldTermMeta["bold"]);
        }

        [Fact]
        public void SimpleIndexerKeepsSeededIdsAndIndexesTextNotMarkup()
        {
            var indexer = new SimpleIndexer(new Dictionary<string, int> { { "fox", 1 } }, new ContentTokenizer().TokenRegexPattern);
            var ids = new List<int>();

            // The entities yield no terms. "FOX" matches seeded id 1, and "dog" gets the next id,
            // 2, both times.
            Assert.Equal(3, indexer.IndexString(ids, "Dog &amp; FOX&nbsp;dog"));
            Assert.Equal(new[] { 2, 1, 2 }, ids);
            Assert.Equal("dog", indexer.TermLookup[2]);
        }
    }
}
