/*
 * Basic model that maps its id to a set of term ids, so repeated ids collapse.
 */
using System.Collections.Generic;

namespace RALROZA.Common
{
    public interface ICommonFieldToTerm : IBasicModel
    {
        HashSet<int> TermIds { get; set; }
    }
}
