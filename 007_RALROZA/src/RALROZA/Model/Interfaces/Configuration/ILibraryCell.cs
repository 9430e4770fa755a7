/*
 * Declares a library display cell for one title. It holds a current ILibraryVersion, other
 * versions, a cell type and an int Index. IsFirst and IsLast have no setter, so callers cannot
 * assign them.
 */
using RALROZA.Common;
using RALROZA.Utility.Enums;
using System;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface ILibraryCell
    {
        int TitleId { get; set; }
        string TitleRef { get; set; }
        ILibraryVersion CurrentVersion { get; set; }
        LibraryCellType CellType { get; set; }
        IEnumerable<ILibraryVersion> OtherVersions { get; set; }
        int Index { get; set; }
        bool IsFirst { get; }
        bool IsLast { get; }
        /// <summary>
        /// Clone returns object, so callers must cast the copy back to ILibraryCell;
        /// ILibraryVersion.Clone has the same shape.
        /// </summary>
        object Clone();
    }

    public interface ILibraryVersion
    {
        int VersionId { get; set; }
        bool IsDownloaded { get; set; }
        bool HasUCDatabase { get; set; }
        IVersionMeta VersionInfo { get; set; }
        string MoreInfo { get; set; }
        string VersionRef { get; set; }
        VersionStatus VersionStatus { get; set; }
        object Clone();
    }
}
