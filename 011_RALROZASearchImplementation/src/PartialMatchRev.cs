/*
 * Holds a match span from a start head id and position to an end head id and position, with a
 * popup-membership flag and two collections: contained object ids, and proximity positions grouped
 * by head id.
 */
using Common.Utility;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation
{
    public class PartialMatchRev
    {
        public int startHeadID { get; set; }
        public int endHeadID { get; set; }

        public Position startPosition { get; set; }
        public Position endPosition { get; set; }

        public HashSet<int> containedObjects { get; set; }
        public Dictionary<int, HashSet<int>> proxPositionInHeadID { get; set; }

        public bool IsPopupMember { get; set; }

        public PartialMatchRev(int startHeadID, int endHeadID, Position startPosition, Position endPosition, bool isPopupMember)
        {
            this.startHeadID = startHeadID;
            this.endHeadID = endHeadID;
            this.startPosition = startPosition;
            this.endPosition = endPosition;
            // Both collections start empty, so callers can add to them without creating them
            // first.
            containedObjects = new HashSet<int>();
            proxPositionInHeadID = new Dictionary<int, HashSet<int>>();

            IsPopupMember = isPopupMember;
        }
    }
}
