/*
 * Holds the lookup state for one migration of a user's content between two book versions.
 * Per-version values are keyed by MigratingBook.Old and MigratingBook.New, and the deleted,
 * modified and inserted head-id sets come from the caller. Conflicts are walked by global id: a
 * caller fills SortedConflicts and UniversalModelHolder, then picks one with SetCurrent.
 * GetCurrentModel and the IsCurrent properties read the model stored under that id. The
 * Get...Conflict methods convert between positions in SortedConflicts and ids, so navigation
 * follows the list's order, not the numeric order of the ids.
 */
using System;
using System.Collections.Generic;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.UserContent;
using RALROZA.Presenters.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;

namespace RALROZA.Presenters.Default
{
	/// <summary>
	/// The state of moving a user's content from one book version to the next: the head ids the
	/// update deleted, modified or inserted, and the content identifiers of both versions.
	/// </summary>
	public class ActiveMigration : IActiveMigration
	{
		private readonly IConfiguration config;

		/// <summary>
		/// Both entries are filled by the constructor; reading a MigratingBook key other than Old
		/// or New throws KeyNotFoundException.
		/// </summary>
		public Dictionary<MigratingBook, HashSet<Guid>> UCIdentifiers { get; set; }
		public Dictionary<MigratingBook, int> VersionIds { get; set; }
		/// <summary>
		/// SpineIdFirst and SpineIdLast start empty, so reading either before an entry is added
		/// throws KeyNotFoundException.
		/// </summary>
		public Dictionary<MigratingBook, int> SpineIdFirst { get; set; }
		public Dictionary<MigratingBook, int> SpineIdLast { get; set; }
		/// <summary>
		/// The order of this list is the navigation order; GetNextConflict and GetPreviousConflict
		/// step through it by index.
		/// </summary>
		public List<int> SortedConflicts { get; set; }
		public Dictionary<int, ConflictType> UniversalConflictHolder { get; set; }
		/// <summary>
		/// Keyed by the same global ids as SortedConflicts; GetCurrentModel looks up
		/// CurrentGlobalId here.
		/// </summary>
		public Dictionary<int, KeyValuePair<TableRef, IModel>> UniversalModelHolder { get; set; }
		public HashSet<int> DeletedHeadIds { get; set; }
		public HashSet<int> InsertedHeadIds { get; set; }
		public HashSet<int> ModifiedHeadIds { get; set; }
		public Dictionary<int, IEnumerable<IAnnotationRange>> UpdatedAnnotationRanges { get; set; }
		public Dictionary<int, int[]> UpdatedFavouriteOffset { get; set; }
		public Stack<InsertionLocation> InsertionLocations { get; set; }
		/// <summary>
		/// Stays 0 until SetCurrent is called, so GetCurrentModel before then only works if a model
		/// is stored under id 0.
		/// </summary>
		public int CurrentGlobalId { get; private set; }

		public ActiveMigration(IConfiguration config, IBookClass oldBook, IBookClass newBook, HashSet<int> deletedHeadIds, HashSet<int> modifiedHeadIds,
			HashSet<int> insertedHeadIds, HashSet<Guid> oldIdentifiers, HashSet<Guid> newIdentifiers)
		{
			this.config = config;
			UCIdentifiers = new Dictionary<MigratingBook, HashSet<Guid>> { { MigratingBook.Old, oldIdentifiers }, { MigratingBook.New, newIdentifiers } };
			VersionIds = new Dictionary<MigratingBook, int> { { MigratingBook.Old, oldBook.VersionId }, { MigratingBook.New, newBook.VersionId } };
			SpineIdFirst = new Dictionary<MigratingBook, int>();
			SpineIdLast = new Dictionary<MigratingBook, int>();
			SortedConflicts = new List<int>();
			UniversalConflictHolder = new Dictionary<int, ConflictType>();
			UniversalModelHolder = new Dictionary<int, KeyValuePair<TableRef, IModel>>();
			// The caller's sets are stored as references, so later changes on either side are seen
			// by both.
			DeletedHeadIds = deletedHeadIds;
			InsertedHeadIds = insertedHeadIds;
			ModifiedHeadIds = modifiedHeadIds;
			UpdatedAnnotationRanges = new Dictionary<int, IEnumerable<IAnnotationRange>>();
			UpdatedFavouriteOffset = new Dictionary<int, int[]>();
			InsertionLocations = new Stack<InsertionLocation>();
		}

		/// <summary>
		/// Goes through GetCurrentModel, so it throws instead of returning false when no model is
		/// stored under CurrentGlobalId.
		/// </summary>
		public bool IsCurrentAnnotation => GetCurrentModel() is IAnnotation;

		public bool IsCurrentFavourite => GetCurrentModel() is IFavourite;

		public void SetCurrent(int globalId)
		{
			CurrentGlobalId = globalId;
		}

		public IModel GetCurrentModel()
		{
			return UniversalModelHolder[CurrentGlobalId].Value;
		}

		public bool IsDeleted(int head) => DeletedHeadIds.Contains(head);

		public bool IsInserted(int head) => InsertedHeadIds.Contains(head);

		public bool IsModified(int head) => ModifiedHeadIds.Contains(head);

		public int GetConflictCount() => SortedConflicts.Count;

		public int GetGlobalIdAtIndex(int index) => SortedConflicts[index];

		/// <summary>
		/// Returns -1 for an id not in the list.
		/// </summary>
		public int GetIndexOfGlobalId(int globalId) => SortedConflicts.IndexOf(globalId);

		public int GetFirstConflict() => SortedConflicts[0];

		/// <summary>
		/// Both GetFirstConflict and GetLastConflict throw ArgumentOutOfRangeException on an empty
		/// list.
		/// </summary>
		public int GetLastConflict() => SortedConflicts[SortedConflicts.Count - 1];

		/// <summary>
		/// Example: with SortedConflicts [40, 12, 7], GetNextConflict(12) returns 7 and
		/// GetPreviousConflict(12) returns 40. Asking for the next of 7 or the previous of 40
		/// indexes past an end and throws.
		/// </summary>
		public int GetNextConflict(int fromGlobalId) => SortedConflicts[SortedConflicts.IndexOf(fromGlobalId) + 1];

		public int GetPreviousConflict(int fromGlobalId) => SortedConflicts[SortedConflicts.IndexOf(fromGlobalId) - 1];

		public void UpdateNewAnnotationRanges(IAnnotation annotation, IEnumerable<IAnnotationRange> ranges)
		{
			throw new NotSupportedException();
		}

		public KeyValuePair<string, string> GetVersionTitles(int oldId, int newId)
		{
			throw new NotSupportedException();
		}

		public void UpdateNewFavourite(IFavourite favourite, int[] heightYOffsetAndDocId)
		{
			throw new NotSupportedException();
		}

		public void UpdateNewFavourite(IFavourite favourite, int docHeight, int yOffset, int docId)
		{
			throw new NotSupportedException();
		}

		public bool HasSuggestedRanges(IAnnotation annotation)
		{
			throw new NotSupportedException();
		}

		public bool HasSuggestedRanges(IFavourite favourite)
		{
			throw new NotSupportedException();
		}

		public IMigrationSet ToMigrationSet(int userId)
		{
			throw new NotSupportedException();
		}
	}
}
