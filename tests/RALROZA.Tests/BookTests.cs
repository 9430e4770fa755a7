/*
 * Writes a small book through Content under a key, then reopens it with BookClassFactory.LoadBook
 * and checks its table of contents, title paths, search and highlights. Content is disposed before
 * any test runs, so the test reads what was written to disk. xUnit builds a new instance for each
 * test, giving each one its own temporary root and fresh version and title refs. Dispose releases
 * the book, if one was loaded, and deletes the root.
 */
using System.Linq;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model;
using RALROZA.Model.sqlitenet.Book;
using RALROZA.Model.sqlitenet.Content;
using RALROZA.Utility.Enums;
using RALROZA.Utility;
using SQLite;
using Xunit;

namespace RALROZA.Tests
{
    /// <summary>
    /// A small book written through the stores' write side under a key, then opened through
    /// BookClassFactory as the book route does.
    /// </summary>
    public class BookTests : IDisposable
    {
        /// <summary>
        /// Writes and reads must use this same key; test 252 shows that any other key fails.
        /// </summary>
        private const string Key = "book-key";
        private readonly string root = Path.Combine(Path.GetTempPath(), "books-" + Guid.NewGuid());
        private readonly Guid titleRef = Guid.NewGuid();
        private readonly Guid versionRef = Guid.NewGuid();
        private readonly BookClassFactory factory;
        /// <summary>
        /// Stays null in tests that never load a book, which is why Dispose uses ?..
        /// </summary>
        private IBookClass book;

        public BookTests()
        {
            // GetPath places the content file under root by version and title ref, the same place
            // LoadBook opens.
            factory = new BookClassFactory(root, null);
            // Part One (1) > Chapter 1 (2), Chapter 2 (3) > Section 2.1 (4); Part Two (5).
            // Chapter 2's cover (6) has no spine entry of its own.
            using (var content = new Content(Key, factory.GetPath(versionRef, titleRef, BookClassFactory.ContentFile), null))
            {
                // The last argument is 2 for the two headers that have children (1 and 3) and 0
                // for the others.
                content.AddHeader(1, 0, "Part One", 2);
                content.AddHeader(2, 1, "Chapter 1", 0);
                content.AddHeader(3, 1, "Chapter 2", 2);
                content.AddHeader(4, 3, "Section 2.1", 0);
                content.AddHeader(6, 3, "", 0);
                content.AddHeader(5, 0, "Part Two", 0);
                // Header 6 is left out of the spine, which makes it the spineless header that test
                // 246 expects.
                foreach (var id in new[] { 1, 2, 3, 4, 5 })
                    content.AddSpine(id);
                content.AddTerms(new Dictionary<int, string> { { 1, "red" }, { 2, "fox" }, { 3, "reddish" } });
                // Head 2 holds red and fox at positions 0 and 1. Head 4 holds fox, reddish and fox
                // at positions 0, 1 and 2, so its last position is 2.
                content.AddTermToDoc(2, new[] { 1, 2 });
                content.AddTermToDoc(4, new[] { 2, 3, 2 });
            }
        }

        public void Dispose()
        {
            book?.DisposeBook();
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        [Fact]
        public void OpenedBookGivesItsTableOfContentsAndTitlePaths()
        {
            book = factory.LoadBook(7, Key, versionRef, titleRef);

            Assert.Equal(new[] { "Part One", "Part Two" }, book.MetaContent.RootHeaders.Select(X => X.Value));
            Assert.Equal(new[] { "Chapter 1", "Chapter 2" }, book.MetaContent.GetChildrenHeadersForParent(1).Select(X => X.Value));
            // Passing false also lists the spineless cover 6 after Section 2.1.
            Assert.Equal(new[] { 4, 6 }, book.MetaContent.GetChildrenHeadersForParent(3, false).Select(X => X.Id));
            Assert.Equal(3, book.MetaContent.GetHeader(3).SpineId);
            Assert.Equal("Part One > Chapter 2 > Section 2.1", book.MetaContent.GetTitlePath(null, 4, " > ", 20, "..."));
            // With a limit of 4 and the last flag set, "Chapter 2" becomes "Chap..." and "Section
            // 2.1" becomes "Sect...". The root title does not appear.
            Assert.Equal("Chap... > Sect...", book.MetaContent.GetTitlePath(null, 4, " > ", 4, "...", true));
            Assert.Equal(new[] { 6 }, book.MetaContent.GetSpinelessHeadersForOwners(new[] { 1, 3 }));
        }

        [Fact]
        public void WrongKeyFailsWithSqliteError()
        {
            var ex = Assert.Throws<SQLiteException>(() => factory.LoadBook(7, "not-the-key", versionRef, titleRef));
            Assert.Contains("file is not a database", ex.Message);
        }

        [Fact]
        public void TermsAndHighlightsResolveForTheSearch()
        {
            book = factory.LoadBook(7, Key, versionRef, titleRef);
            // TERM "red" followed by WILD matches by prefix, so term ids 1 (red) and 3 (reddish)
            // match. They are sorted because their order is not fixed.
            var red = new List<Utility.Interfaces.IQueryToken> { new QueryToken("red", TOKENTYPE.TERM), new QueryToken("*", TOKENTYPE.WILD) };

            Assert.Equal(new[] { 1, 3 }, book.MetaContent.ResolveTermTermList(red).Select(X => X.Id).OrderBy(X => X));
            // Term 3 (reddish) occurs in heads 2 and 4 only at head 4, position 1.
            Assert.Equal(new[] { (4, 1) }, book.MetaContent.GetAllDocOccurencesWithin(new[] { 3 }, new[] { 2, 4 }).Select(X => (X.HeadId, X.Position)));
            Assert.Equal(new Dictionary<int, int> { { 2, 1 }, { 4, 2 } }, book.MetaContent.GetLastPositionWithinDocs(new[] { 2, 4, 5 }));
            // Positions 0 to 1 of head 4 give fox, then reddish.
            Assert.Equal(new[] { (0, "fox"), (1, "reddish") }, book.MetaContent.GetTermsAroundPositionInHead(4, 0, 1).Select(X => (X.Id, X.Value)));

            var type = book.UserContent.AddAnnotationType("Important", "#ff0");
            // The range runs from position 1 to position 2 of head 4, which covers reddish (3) and
            // fox (2). That is the {2, 3} set expected at 274.
            var range = new AnnotationRange { DocId = 4, Start = new Position(1, 0), End = new Position(2, 3) };
            book.UserContent.AddAnnotation("", type.Id, new[] { range });
            // The lowercase prefix "imp" finds the type named "Important".
            var types = new HashSet<int>(book.MetaUserContent.ResolveHighlightTermList(new List<Utility.Interfaces.IQueryToken> { new QueryToken("imp", TOKENTYPE.TERM), new QueryToken("*", TOKENTYPE.WILD) }).Select(X => X.Id));

            Assert.Equal(new[] { type.Id }, types);
            Assert.Equal(new[] { 4 }, book.MetaUserContent.ResolveHighlightRelationships(types, new HashSet<int> { 4 }).Select(X => X.DocId));
            Assert.Equal(new HashSet<int> { 2, 3 }, book.MetaUserContent.GetTermsForHighlight(types));
        }
    }
}
