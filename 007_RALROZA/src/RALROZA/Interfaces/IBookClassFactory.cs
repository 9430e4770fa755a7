/*
 * Builds or extends IBookClass instances by loading their parts for a version and title. Overloads
 * that take an existing book load a part into it, while the others start from keys and references
 * alone. The path overloads accept an optional pair of paths that defaults to null.
 * LoadBookUserContent takes already-loaded content and meta content, mirroring
 * IBookClass.LoadUserContent. CopyToLibrary places a file for a version and title into the
 * library.
 */
using System;
using RALROZA.Common;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Search.Interfaces;

namespace RALROZA.Interfaces
{
    /// <summary>
    /// This interface declares a BookClass constructor.  IBookClass is defined in this 
    /// interface file to avoid referencing a concrete implementation.
    /// </summary>
    public interface IBookClassFactory
    {
        IBookClass LoadBookUserContent(string iebKey, Guid versionRef, Guid titleRef, IContent content, IMetaContent metaContent, int versionId);
        IBookClass LoadBook(int versionId, string iebKey, Guid versionRef, Guid titleRef);
        IBookClass LoadBookContent(string iebKey, IBookClass book, Guid versionRef, Guid titleRef, int versionId);
        IBookClass LoadBookContent(string iebKey, Guid versionRef, Guid titleRef, int versionId, Tuple<string, string> paths = null);
        IBookClass LoadBookMetaContent(string iebKey, IBookClass book, Guid versionRef, Guid titleRef, bool loadAll = true);
        IBookClass LoadBookMetaUserContent(string iebKey, IBookClass book, Guid versionRef, Guid titleRef);
        IBookClass LoadBookMetaUserContent(string iebKey, Guid versionRef, Guid titleRef);
        IBookClass LoadBookMetaContent(string iebKey, Guid versionRef, Guid titleRef, bool loadAll = true, Tuple<string, string> paths = null);

        void CopyToLibrary(string filepath, IVersionInfoLocal version, Guid versionRef, Guid titleRef);

    }
}
