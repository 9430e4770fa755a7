/*
 * Declares a settings record tied to a DeviceId. It holds font sizes for the reader and table of
 * contents, the search engine, the library view mode and a language override. It also holds
 * toggles for help, panels, filtering and gutters, plus sorting, grouping and section-expansion
 * choices for library, annotation and favourite lists. Each sorting choice has its own Reversed
 * flag, so the direction is stored apart from the sort key.
 */
using RALROZA.Common;
using RALROZA.Utility.Enums;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IAppSettings
    {
        /// <summary>
        /// Id and DeviceId have no setter here, so callers of this interface cannot reassign them;
        /// every other value is settable.
        /// </summary>
        int Id { get; }
        string DeviceId { get; }
        FontSizes ReaderFontSize { get; set; }
        FontSizes TOCFontSize { get; set; }
        SearchEngines SearchEngine { get; set; }
        LibraryViewMode LibraryViewMode { get; set; }
        Languages LanguageOverride { get; set; }
        bool HelpEnabled { get; set; }
        bool LeftPanelDefaultOpen { get; set; }
        bool SearchFilteringEnabled { get; set; }
        bool TOCLinking { get; set; }
        bool ContentViewGuttersEnabled { get; set; }
        string Version { get; set; }
        string Build { get; set; }
        LibrarySorting LibrarySorting { get; set; }
        bool LibrarySortingReversed { get; set; }
        SectionState AvailableTitlesSectionExpansion { get; set; }
        SectionState MyTitlesSectionExpansion { get; set; }
        HistoryType HistoryFilter { get; set; }
        AnnotationSorting AnnotationSorting { get; set; }
        bool AnnotationSortingReversed { get; set; }
        AnnotationGrouping AnnotationGrouping { get; set; }
        AnnotationTypeSorting AnnotationTypeSorting { get; set; }
        bool AnnotationTypeSortingReversed { get; set; }
        FavouriteSorting FavouriteSorting { get; set; }
        bool FavouriteSortingReversed { get; set; }
        FavouriteGrouping FavouriteGrouping { get; set; }
        /// <summary>
        /// As a HashSet&lt;long&gt;, each library id appears at most once. Both the settable
        /// property and the Add and Remove methods offer ways to change it.
        /// </summary>
        System.Collections.Generic.HashSet<long> UserLibraries { get; set; }
        void AddUserLibrary(long id);
        void RemoveUserLibrary(long id);
        bool FullScreenOpen { get; set; }
    }
}
