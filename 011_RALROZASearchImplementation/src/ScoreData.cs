using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation
{
    /// <summary>
    /// Score of one header: the summed score, how many scored tokens were merged into it, the hit
    /// term count, the hit positions and the notes that hit.
    /// </summary>
    public class ScoreData : IScoreData
    {
        public double Score { get; set; }
        public int MergeCount { get; set; }
        public int HitTermCount { get; set; }
        public HashSet<int> Positions { get; } = new HashSet<int>();
        public List<ScorableNote> NoteList { get; } = new List<ScorableNote>();
        public IEnumerable<int> HitIndexes => Positions;
        public IEnumerable<ScorableNote> Notes => NoteList;
    }
}
