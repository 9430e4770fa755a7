using System.Collections.Generic;

namespace RALROZA.Utility.Interfaces
{
    /// <summary>
    /// Score of one header for a query, with the positions and notes that hit.
    /// </summary>
    public interface IScoreData
    {
        double Score { get; set; }
        int MergeCount { get; set; }
        int HitTermCount { get; set; }
        IEnumerable<int> HitIndexes { get; }
        IEnumerable<ScorableNote> Notes { get; }
    }
}
