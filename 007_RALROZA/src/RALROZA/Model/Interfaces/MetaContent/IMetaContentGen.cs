/*
 * Declares the write side of the metadata index. It adds headers, aggregate terms with their
 * document sets, term positions in document bodies and titles, field ranges, field-to-term links
 * and resource metadata.
 */
using RALROZA.Common;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.MetaContent
{
    public interface IMetaContentGen
    {

        void AddAggTerm(string value, HashSet<int> docs);
        void AddFieldRangeToDoc(int fId, int docId, int rangeStartTermIndex, int rangeStartTermCharIndex, int rangeEndTermIndex, int rangeEndTermCharIndex);
        void AddFieldToTerm(int fId, HashSet<int> terms);
        void AddHeader(int parentId, string title);
        void AddHeaders(IEnumerable<IHeader> contents);
        /// <summary>
        /// Term-to-doc and term-to-title links each accept either a whole array of term ids for a
        /// head or a single term id at a given position.
        /// </summary>
        void AddTermToDoc(int headId, int[] contentList);
        void AddTermToDoc(int headId, int termId, int position);
        void AddTermToTitle(int headId, int[] contentList);
        void AddTermToTitle(int headId, int termId, int position);
        void AddResourceMeta(int id, string title, string description, ResourceType resourceType);
    }
}
