/*
 * Turns a version's title and version GUIDs into file paths under the library folder and builds a
 * BookClass from those files. LoadBook runs every step in a fixed order. Content comes first, then
 * meta content from the same Content.db. User and community content follow, and they are handed
 * the Content and MetaContent already loaded. Meta user content comes next, and a
 * SearchResultsManager is given the finished book last. The other Load methods each run one of
 * these steps, either on a book the caller passes in or on a new one, so a caller who combines
 * them must keep that order.
 */
using System;
using System.IO;

using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Search.Implementation;

namespace RALROZA.Model.sqlitenet.Book
{
    /// <summary>
    /// Opens books from the library folder: each version's files are
    /// libraryPath/titleRef/versionRef/{Content.db, UserContent.db, Community.db}, all under the book's key.
    /// A paths tuple, when given, is (content file, user content file).
    /// Usage: new BookClassFactory(libraryPath, log).LoadBook(versionId, key, versionRef, titleRef).
    /// </summary>
    public class BookClassFactory : IBookClassFactory
    {
        public const string ContentFile = "Content.db";
        public const string UserContentFile = "UserContent.db";
        public const string CommunityFile = "Community.db";

        private readonly string libraryPath;
        private readonly ILogManager log;

        public BookClassFactory(string libraryPath, ILogManager logManager)
        {
            this.libraryPath = libraryPath;
            log = logManager;
        }

        /// <summary>
        /// The path of one of a version's files (ContentFile, UserContentFile or CommunityFile); its folder is created.
        /// </summary>
        public string GetPath(Guid versionRef, Guid titleRef, string file)
        {
            // Example: libraryPath /lib, titleRef t and versionRef v give the folder /lib/t/v and,
            // for ContentFile, the path /lib/t/v/Content.db; the GUIDs are written in their
            // default hyphenated form.
            var folder = Path.Combine(libraryPath, titleRef.ToString(), versionRef.ToString());
            // Because of this, a path that is only read still leaves the version's folder on disk;
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, file);
        }

        public IBookClass LoadBook(int versionId, string iebKey, Guid versionRef, Guid titleRef)
        {
            var book = LoadBookContent(iebKey, versionRef, titleRef, versionId);
            LoadBookMetaContent(iebKey, book, versionRef, titleRef);
            // User content is loaded after content and meta content because book.Content and
            // book.MetaContent are passed into it; both UserContent.db and Community.db paths are
            // resolved here.
            book.LoadUserContent(iebKey, GetPath(versionRef, titleRef, UserContentFile), log, GetPath(versionRef, titleRef, CommunityFile), iebKey, book.Content, book.MetaContent, versionId);
            LoadBookMetaUserContent(iebKey, book, versionRef, titleRef);
            // The search manager is attached last, once every part of the book has been loaded
            // into it.
            book.SearchResultsManager = new SearchResultsManager(log);
            book.SearchResultsManager.LoadBook(book);
            return book;
        }

        public IBookClass LoadBookUserContent(string iebKey, Guid versionRef, Guid titleRef, IContent content, IMetaContent metaContent, int versionId)
        {
            var book = new BookClass(versionId);
            book.LoadUserContent(iebKey, GetPath(versionRef, titleRef, UserContentFile), log, GetPath(versionRef, titleRef, CommunityFile), iebKey, content, metaContent, versionId);
            return book;
        }

        public IBookClass LoadBookContent(string iebKey, IBookClass book, Guid versionRef, Guid titleRef, int versionId)
        {
            book.LoadContent(iebKey, GetPath(versionRef, titleRef, ContentFile), log, versionId);
            return book;
        }

        public IBookClass LoadBookContent(string iebKey, Guid versionRef, Guid titleRef, int versionId, Tuple<string, string> paths = null)
        {
            var book = new BookClass(versionId);
            // When paths is given and its Item1 is not null, that path is used and GetPath is
            // never called, so no folder is created.
            book.LoadContent(iebKey, paths?.Item1 ?? GetPath(versionRef, titleRef, ContentFile), log, versionId);
            return book;
        }

        public IBookClass LoadBookMetaContent(string iebKey, IBookClass book, Guid versionRef, Guid titleRef, bool loadAll = true)
        {
            book.LoadMetaContent(iebKey, GetPath(versionRef, titleRef, ContentFile), log, loadAll);
            return book;
        }

        public IBookClass LoadBookMetaUserContent(string iebKey, IBookClass book, Guid versionRef, Guid titleRef)
        {
            book.LoadMetaUserContent(iebKey, GetPath(versionRef, titleRef, UserContentFile), log);
            return book;
        }

        public IBookClass LoadBookMetaUserContent(string iebKey, Guid versionRef, Guid titleRef)
        {
            // A fresh book built with version id 0 receives the meta user content.
            return LoadBookMetaUserContent(iebKey, new BookClass(0), versionRef, titleRef);
        }

        public IBookClass LoadBookMetaContent(string iebKey, Guid versionRef, Guid titleRef, bool loadAll = true, Tuple<string, string> paths = null)
        {
            var book = new BookClass(0);
            book.LoadMetaContent(iebKey, paths?.Item1 ?? GetPath(versionRef, titleRef, ContentFile), log, loadAll);
            return book;
        }

        public void CopyToLibrary(string filepath, IVersionInfoLocal version, Guid versionRef, Guid titleRef)
        {
            throw new NotSupportedException();
        }
    }
}
