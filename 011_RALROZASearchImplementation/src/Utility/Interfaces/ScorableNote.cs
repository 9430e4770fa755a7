using System.Collections.Generic;

namespace RALROZA.Utility.Interfaces
{
    /// <summary>
    /// A note that hit in a header: its anchor term, its term ids and the indexes of the hit terms.
    /// </summary>
    public class ScorableNote
    {
        public int NoteId { get; set; }
        public int AnchorTerm { get; set; }
        public IEnumerable<int> Content { get; set; }
        public IEnumerable<int> HitIndexes { get; set; }
    }
}
