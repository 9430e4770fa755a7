/*
 * Tracks a table-of-contents selection as a sorted list of header ids, each marked as including or
 * excluding that header and everything under it, and keeps Filter as the resulting set of header
 * ids. ModifySelections updates both lists and the set, using resolveNodeRange to expand a header
 * into the ids it covers and to find the last header of that span. ToString packs the node list
 * into a Base64 string between boundary markers. Parse reads such a string back by replaying each
 * node through ModifySelections in order, on top of whatever selection is already held.
 */
using RALROZA.Search.Interfaces;
using RALROZA.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using RALROZA.Model.Interfaces.MetaContent;
using System.Runtime.CompilerServices;
using System.Text;

namespace RALROZA.Search.Implementation
{
    public class TOCFilter : ITOCFilter
    {
        public const string BoundryString = "$";

        /// <summary>
        /// Represents Header IDs
        /// </summary>
        public HashSet<int> Filter { get; private set; }

        /// <summary>
        /// Sorted by header id and kept parallel to isInclusionNode; every insert or removal must
        /// touch both lists at the same index.
        /// </summary>
        private List<int> nodeIds = new List<int>();
        private List<bool> isInclusionNode = new List<bool>();
        public IBookClass book { get; set; }

        public TOCFilter(IBookClass book)
        {
            this.book = book;
            Filter = new HashSet<int>();
        }

        /// <summary>
        /// The given set becomes Filter itself, not a copy, so edits change the caller's set until
        /// the first ModifySelections on an empty node list replaces Filter with a new set.
        /// </summary>
        public TOCFilter(IBookClass book, HashSet<int> preExistingFilter)
        {
            this.book = book;
            Filter = preExistingFilter;
        }

        /// <summary>
        /// Writes each node as four big-endian bytes, storing exclusion nodes as the bitwise
        /// complement of the id so the sign carries the flag; a single inclusion node 5 gives bytes
        /// 00 00 00 05 and the string $AAAABQ==$.
        /// </summary>
        public override string ToString()
        {
            byte[] filterByteArr = new byte[nodeIds.Count() * sizeof(int)];
            for (int x = 0; x < nodeIds.Count(); x++)
            {
                if (BitConverter.IsLittleEndian)
                {
                    var abyte= BitConverter.GetBytes(isInclusionNode[x] ? nodeIds[x] : ~nodeIds[x]);
                    Array.Reverse(abyte);
                    abyte.CopyTo(filterByteArr, x * sizeof(int));
                }
                else
                {
                    BitConverter.GetBytes(isInclusionNode[x] ? nodeIds[x] : ~nodeIds[x]).CopyTo(filterByteArr, x * sizeof(int));
                }

            }
            // Any boundary character inside the payload is doubled so Parse can tell it apart from
            // the outer markers.
            var psuedotoynCode= Convert.ToBase64String(filterByteArr, 0, filterByteArr.Length).Replace(BoundryString, BoundryString + BoundryString);
            return BoundryString + psuedotoynCode + BoundryString;
        }

        public void Parse(string psudoByteArray)
        {
            Console.WriteLine("Parsing:{0}", psudoByteArray);
            // Drops one marker from each end and collapses doubled markers; an input shorter than
            // two markers makes Substring throw.
            var toynCode = psudoByteArray.Substring(BoundryString.Length, psudoByteArray.Length - 2 * BoundryString.Length).Replace(BoundryString + BoundryString, BoundryString);
            var data = Convert.FromBase64String(toynCode);
            if (BitConverter.IsLittleEndian)
            {
                // Reversing the whole buffer puts each big-endian integer into little-endian byte
                // order but also reverses their sequence, so the loop reads from the end; for
                // nodes 5 then 9 the reversed bytes are 09 00 00 00 05 00 00 00, and offset 4 is
                // read first, giving 5.
                Array.Reverse(data);
            }
            for (int x = 0; x < data.Length; x += sizeof(int))
            {
                int result;
                if (BitConverter.IsLittleEndian)
                {
                    result = BitConverter.ToInt32(data, data.Length-x-sizeof(int));
                }
                else
                {
                    result = BitConverter.ToInt32(data, x);
                }
                Console.Write("{0},",result);
                // A negative value is complemented back to the header id and applied as an
                // exclusion.
                ModifySelections(result < 0 ? ~result : result, result >= 0);
            }
            Console.WriteLine();
        }

        public void Clear()
        {
            Filter.Clear();
            isInclusionNode.Clear();
            nodeIds.Clear();
        }
        public void ModifySelections(int headerId, bool inclusion)
        {
            int endingRange;
            // With no nodes yet, Filter is replaced by this header's range; the entry added here
            // is found and removed again just below, so a first exclusion empties Filter and ends
            // in Clear.
            if (nodeIds.Count() == 0)
            {
                nodeIds.Add(headerId);
                Filter = new HashSet<int>(resolveNodeRange(headerId, out endingRange));
                isInclusionNode.Add(inclusion);
            }

            // BinarySearch returns the complement of the insertion point when the id is absent,
            // which keeps nodeIds sorted.
            int idx = nodeIds.BinarySearch(headerId);
            if (idx < 0)
            {
                idx = ~idx;
            }
            else// remove existing entry.  The new one will have the appropreate inclusion status.
            {
                nodeIds.RemoveAt(idx);
                isInclusionNode.RemoveAt(idx);
            }
            var listOfHeaders = new HashSet<int>(resolveNodeRange(headerId, out endingRange));
            // Nodes with ids from headerId up to endingRange lie inside the new node's span and
            // are removed, including an exact hit on endingRange. For nodes 3, 7, 12, a new node 5
            // ending at 10 gives idx 1 and idx2 2, so 7 is dropped and the list becomes 3, 5, 12.
            int idx2 = nodeIds.BinarySearch(endingRange);
            if (idx2 < 0)
            {
                idx2 = ~idx2;
            }
            else
            {
                idx2++;
            }
            if (idx2 - idx > 0)
            {
                nodeIds.RemoveRange(idx, idx2 - idx);
                isInclusionNode.RemoveRange(idx, idx2 - idx);
            }
            nodeIds.Insert(idx, headerId);
            isInclusionNode.Insert(idx, inclusion);
            // The newest node wins: its range is added to or taken from Filter as it stands now,
            // not recomputed from all nodes.
            if (inclusion)
            {
                Filter.UnionWith(listOfHeaders);
            }
            else
            {
                Filter.ExceptWith(listOfHeaders);
                // When the only node left is an exclusion, the whole selection is reset.
                if (isInclusionNode.Count() == 1)
                {
                    Clear();
                    return;
                }
                return;
            }
        }
        /// <summary>
        /// Returns headId and the headers under it, taken as the spine span from headId's spine to
        /// just before the next header that is not its descendant, plus spineless headers owned by
        /// those ids; endingRange receives the header at the end of that span.
        /// </summary>
        public IEnumerable<int> resolveNodeRange(int headId, out int endingRange)
        {
            try
            {
                //Gets a list of child headers of the target header
                var headerChildren = book.MetaContent.GetChildrenHeadersForParent(headId, false);
                // A header with no children covers only itself and ends at itself.
                if (headerChildren.Count() == 0)
                {
                    endingRange = headId;
                    return new int[] { headId };
                }
                var minNodeParentSpineId = book.MetaContent.HeaderToSpine[headId];
                int maxSpineId;
                var val = new HashSet<int>();
                RALROZA.Model.Interfaces.MetaContent.IExtendedHeader startSearch = book.MetaContent.GetHeader(headId);

                headerChildren = book.MetaContent.GetChildrenHeadersForParent(startSearch.Parent, false);
                // When the header is the last child of its parent, the span must end where some
                // ancestor's next sibling starts.
                if (headerChildren.Select(X => X.SpineId).Max() == startSearch.SpineId)
                {
                    var seek = startSearch;
                    // Climbs ancestors until one has a later sibling; reaching a top-level header
                    // with parent 0, or a missing parent, makes the span run to the book's last
                    // spine id.
                    do
                    {
                        headerChildren = book.MetaContent.GetChildrenHeadersForParent(seek.Parent, false);
                        if (headerChildren.Select(X => X.SpineId).Max() != seek.SpineId)
                        {
                            maxSpineId = headerChildren.Select(X => X.SpineId).Where(X => X > minNodeParentSpineId).Min() - 1;
                            endingRange = book.MetaContent.SpineToHeader[maxSpineId];
                            val.UnionWith(book.MetaContent.GetDocumentRange(minNodeParentSpineId, maxSpineId));
                            val.UnionWith(book.MetaContent.GetSpinelessHeadersForOwners(val));
                            return val;
                        }
                        if (seek.Parent == 0)
                        {
                            maxSpineId = book.MetaContent.MaxSpineId;
                            endingRange = book.MetaContent.SpineToHeader[maxSpineId];
                            val.UnionWith(book.MetaContent.GetDocumentRange(minNodeParentSpineId, maxSpineId));
                            val.UnionWith(book.MetaContent.GetSpinelessHeadersForOwners(val));
                            return val;
                        }
                        seek = book.MetaContent.GetHeader(seek.Parent);
                    } while (seek != null);
                    maxSpineId = book.MetaContent.MaxSpineId;
                    endingRange = book.MetaContent.SpineToHeader[maxSpineId];
                    val.UnionWith(book.MetaContent.GetDocumentRange(minNodeParentSpineId, maxSpineId));
                    val.UnionWith(book.MetaContent.GetSpinelessHeadersForOwners(val));
                    return val;
                }
                else
                {
                    // The span ends one before the first sibling spine after this header; with
                    // sibling spines 10, 20 and 30 and this header at 20, it covers spines 20 to
                    // 29.
                    maxSpineId = headerChildren.Select(x => x.SpineId).Where(x => x > minNodeParentSpineId).Min() - 1;
                    endingRange = book.MetaContent.SpineToHeader[maxSpineId];
                    val.UnionWith(book.MetaContent.GetDocumentRange(minNodeParentSpineId, maxSpineId));
                    val.UnionWith(book.MetaContent.GetSpinelessHeadersForOwners(val));
                    return val;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookups is printed and yields an empty range with endingRange
                // 0.
                Console.WriteLine(ex.ToString());
            }
            endingRange = 0;
            return new int[] { };
        }

    }
}
