using System;
using System.Collections.Generic;
using RALROZA.Utility.Enums;

namespace Interfaces.Views
{
    public interface ISearchHeader
    {
        IEnumerable<IContentExcerpt> Excerpts { get; }
        int Index { get; set; }
        int ItemId { get; set; }
        /// <summary>
        /// Relevancy and Rank both order results, so keep them consistent when sorting.
        /// </summary>
        double Relevancy { get; set; }
        int HitTermCount { get; set; }
        /// <summary>
        /// IsFirst and IsLast are derived from Index within the result list.
        /// </summary>
        bool IsFirst { get; }
        bool IsLast { get; }
        string Path { get; set; }
        int Rank { get; set; }
        string Title { get; set; }
        /// <summary>
        /// The number of excerpts hidden because the count exceeds the excerpt limit
        /// </summary>
        int MoreCount { get; set; }
        /// <summary>
        /// HeaderType tells which kind of search item the header represents.
        /// </summary>
        SearchHeaderType HeaderType { get; set; }
    }
}
