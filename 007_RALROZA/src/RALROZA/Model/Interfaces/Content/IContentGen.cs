/*
 * Declares the write side of a content store. Callers add documents, headers, spine entries,
 * terms, fields, resources and book metadata, and link terms and field ranges to documents.
 * CreateIndexes builds the indexes, and SanityCheck returns its findings as strings. Terms, fields
 * and the spine can be read back through enumerable properties. The four Title collections hold
 * lookup tables filled by the matching Add methods. The store extends IDisposable and also exposes
 * Close and a Disposed flag.
 */
using RALROZA.Common;
using RALROZA.Utility;
using System;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Content
{
    public interface IContentGen : IDisposable
    {
        void Close();
        void CreateIndexes();
        IEnumerable<string> SanityCheck();

        IPanCollection TitleTerms { get; set; }
        IPanCollection TitleFields { get; set; }
        IPanCollection TitleDocIdRefs { get; set; }
        IPanCollection TitleResources { get; set; }

        void AddTitleTerms(IDictionary<string, int> terms);
        void AddTitleFields(IDictionary<string, int> fields);
        void AddTitleDocIdRefs(IDictionary<string, int> docIds);
        void AddTitleResources(IDictionary<string, int> resources);

        IEnumerable<ICommonTerm> Terms { get; }
        IEnumerable<ICommonField> Fields { get; }
        IEnumerable<ICommonSpine> Spine { get; }

        ICommonDocument GetDocument(int id);
        ICommonHeader GetHeader(int id);

        ICommonResource GetResource(int id);
        ICommonResource GetResourceByName(string resourceName);

        ICommonResourceMeta GetResourceMeta(int id);
        ICommonResourceMeta GetResourceMetaByName(string resourceName);
        IEnumerable<ICommonResourceMeta> GetResourceMetaByType(ResourceType type);

        void AddResource(ICommonResource resource, ICommonResourceMeta resourceMeta);
        void UpdateResource(ICommonResource resource);

        void AddDoc(int id, string value);
        void UpdateDoc(ICommonDocument content);
        void AddTerms(IEnumerable<IPanModel> terms);
        void AddTerms(IEnumerable<KeyValuePair<int, string>> terms);
        void AddFields(IEnumerable<KeyValuePair<int, string>> fields);
        void AddField(int fId, string content);

        void AddBookMeta(string name, string value);
        void AddBookMetas(IEnumerable<KeyValuePair<string, string>> contents);

        void AddSpine(int documentId);
        void AddHeader(int id, int parentId, string title, int childCount);
        void AddAggTerms(IEnumerable<string> aggTerms);
        /// <summary>
        /// A field range has a start and an end term index, each paired with a character index
        /// inside that term, so a range can begin or end partway through a term.
        /// AddFieldRangeToDocs takes the same data as ContentRange values.
        /// </summary>
        void AddFieldRangeToDoc(int fieldId, int documentId, int rangeStartTermIndex, int rangeStartTermCharIndex, int rangeEndTermIndex, int rangeEndTermCharIndex);
        void AddFieldRangeToDocs(int fieldId, int documentId, IEnumerable<ContentRange> ranges);
        /// <summary>
        /// Each of these linking methods has an overload taking int ids and one taking strings.
        /// </summary>
        void AddFieldToTerm(int fieldId, HashSet<int> terms);
        void AddFieldToTerm(int fieldId, HashSet<string> terms);
        void AddTermToDoc(int documentId, int[] contentList);
        void AddTermToDoc(int documentId, IEnumerable<string> contentList);
        void AddTermToTitle(int documentId, int[] contentList);
        void AddTermToTitle(int documentId, IEnumerable<string> contentList);
        bool Disposed { get; }
    }
}
