/*
 * Holds one entry of a search result list: its ranking values, title, path, excerpts and its
 * position among neighbouring entries. IsFirst and IsLast compare Index with the first and last
 * indexes given at construction.
 */
using RALROZA.Interfaces;
using RALROZA.Utility.Enums;
using Common.Utility;
using Interfaces.Views;
using static System.Collections.Specialized.BitVector32;
using RALROZA.Utility;
using System.Runtime;

namespace RALROZA.Search.Implementation
{
    public class SearchHeader : ISearchHeader
    {
        public int Index { get; set; }

        public int ItemId { get; set; }

        public int Rank { get; set; }

        public double Relevancy { get; set; }

        public int HitTermCount { get; set; }

        public string Title { get; set; }

        public string Path { get; set; }

        private List<ContentExcerpt> excerpts { get; set; }
        /// <summary>
        /// Exposes the private list typed as a sequence of the excerpt interface.
        /// </summary>
        public IEnumerable<IContentExcerpt> Excerpts { get { return excerpts; } }
        public int MoreCount { get; set; }

        private int indexLast { get; set; }

        private int indexFirst { get; set; }
        /// <summary>
        /// With Index 0, indexFirst 0 and indexLast 4, IsFirst is true and IsLast is false; a lone
        /// entry with all three values equal is both first and last.
        /// </summary>
        public bool IsFirst
        {
            get
            {
                return Index == indexFirst;
            }
        }

        public bool IsLast
        {
            get
            {
                return Index == indexLast;
            }
        }
        public SearchHeaderType HeaderType { get; set; }

        public SearchHeader(int index, int headId, int rank, double relevancy, int hitCount, string title, string path, IEnumerable<ContentExcerpt> excerpts, int moreCount, int indexFirst, int indexLast, SearchHeaderType headerType)
        {
            Index = index;
            // The headId argument is stored as ItemId.
            ItemId = headId;
            Title = title;
            Path = path;
            Rank = rank;
            Relevancy = relevancy;
            HitTermCount = hitCount;
            // Copies the given excerpts into a new list, so later changes to the caller's
            // collection do not reach this header.
            this.excerpts = new List<ContentExcerpt>(excerpts);
            MoreCount = moreCount;

            this.indexFirst = indexFirst;
            this.indexLast = indexLast;

            HeaderType = headerType;
        }
    }
}
