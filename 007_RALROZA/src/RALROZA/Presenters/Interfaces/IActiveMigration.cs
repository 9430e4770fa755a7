/*
 * Declares the state of a running migration of user content between book versions, in which
 * conflicts are handled one at a time. Dictionaries keyed by MigratingBook hold guid sets, version
 * ids and first and last spine ids. Conflicts are stored by global id with their types and models,
 * and the ids are listed in SortedConflicts. A caller picks a conflict with SetCurrent, reads it
 * back through CurrentGlobalId, GetCurrentModel and the IsCurrent flags, and records new ranges or
 * favourite positions. ToMigrationSet produces the result for a user id.
 */
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using System;
using System.Collections.Generic;

namespace RALROZA.Presenters.Interfaces
{
    public interface IActiveMigration
    {
        Dictionary<MigratingBook, HashSet<Guid>> UCIdentifiers { get; set; }
        Dictionary<MigratingBook, int> VersionIds { get; set; }
        Dictionary<MigratingBook, int> SpineIdFirst { get; set; }
        Dictionary<MigratingBook, int> SpineIdLast { get; set; }
        List<int> SortedConflicts { get; set; }
        Dictionary<int, ConflictType> UniversalConflictHolder { get; set; }
        Dictionary<int, KeyValuePair<RALROZA.Common.TableRef, RALROZA.Common.IModel>> UniversalModelHolder { get; set; }
        HashSet<int> DeletedHeadIds { get; set; }
        HashSet<int> InsertedHeadIds { get; set; }
        HashSet<int> ModifiedHeadIds { get; set; }
        Dictionary<int, IEnumerable<IAnnotationRange>> UpdatedAnnotationRanges { get; set; }
        Dictionary<int, int[]> UpdatedFavouriteOffset { get; set; }
        Stack<InsertionLocation> InsertionLocations { get; set; }

        int CurrentGlobalId { get; }
        void UpdateNewAnnotationRanges(IAnnotation annotation, IEnumerable<IAnnotationRange> ranges);

        bool IsCurrentAnnotation { get; }

        bool IsCurrentFavourite { get; }

        void SetCurrent(int globalId);

        RALROZA.Common.IModel GetCurrentModel();

        KeyValuePair<string, string> GetVersionTitles(int oldId, int newId);

        bool IsDeleted(int head);
        bool IsInserted(int head);
        bool IsModified(int head);

        /// <summary>
        /// The array overload carries the three values the other overload names docHeight, yOffset
        /// and docId.
        /// </summary>
        void UpdateNewFavourite(IFavourite favourite, int[] heightYOffsetAndDocId);
        void UpdateNewFavourite(IFavourite favourite, int docHeight, int yOffset, int docId);

        bool HasSuggestedRanges(IAnnotation annotation);

        bool HasSuggestedRanges(IFavourite favourite);
        int GetConflictCount();
        int GetGlobalIdAtIndex(int index);
        int GetIndexOfGlobalId(int globalId);
        /// <summary>
        /// Conflicts are navigated by global id: first, last, and next or previous from a given id.
        /// GetGlobalIdAtIndex and GetIndexOfGlobalId convert between global ids and positions.
        /// </summary>
        int GetFirstConflict();
        int GetLastConflict();
        int GetNextConflict(int fromGlobalId);
        int GetPreviousConflict(int fromGlobalId);
        IMigrationSet ToMigrationSet(int userId);
    }
}
