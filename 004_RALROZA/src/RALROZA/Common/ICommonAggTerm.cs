/*
 * Aggregated term model: an int-value pair whose head ids form a set, so duplicates collapse.
 */
using System.Collections.Generic;

namespace RALROZA.Common
{
    public interface ICommonAggTerm : IIntValuePair, IBasicModel
    {
        HashSet<int> HeadIds { get; set; }
    }
}
