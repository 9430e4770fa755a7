/*
 * Declares the query side of a book's metadata index, reached through the repository connection
 * from GetConnection. It maps spine ids and header ids in both directions and looks up term
 * occurrences in documents as ITermToDoc values. It resolves query tokens to term and field ids
 * and walks the header tree through root headers, children, titles and title paths. Persistent
 * document strings and header ids can be translated either way.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Utility.Interfaces;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.MetaContent
{
    public interface IMetaContent
    {
        Dictionary<int, int> AllLastDocPositions { get; set; }
        int MaxSpineId { get; }
        int MinSpineId { get; }
        /// <summary>
        /// The range is given as a starting and an ending spine id, next to the MinSpineId and
        /// MaxSpineId values exposed above.
        /// </summary>
        IEnumerable<int> GetDocumentRange(int startingSpine, int endingSpine);
        IEnumerable<int> GetSpinelessHeadersForOwners(IEnumerable<int> ownersHeadId);
        void Dispose();
        IResourceMeta GetResource(int resourceId);
        IResourceMeta GetResourceByTitle(string resourceName);
        IEnumerable<IResourceMeta> GetResourcesByType(ResourceType resourceType);

        /// <summary>
        /// Takes note metadata and a sequence of term occurrences and returns a single sequence of
        /// term occurrences.
        /// </summary>
        IEnumerable<ITermToDoc> FinalizeAllTermOccurencesForNotes(IEnumerable<IMetaNote> metaNotes, IEnumerable<ITermToDoc> allTermOccurrences);

        /// <summary>
        /// Both maps are settable whole, as int-to-int dictionaries.
        /// </summary>
        Dictionary<int, int> SpineToHeader { get; set; }
        Dictionary<int, int> HeaderToSpine { get; set; }
        ITermToDoc GetTermAtPositionInDoc(int headId, int termIndex);
        Dictionary<int, int> GetLastPositionWithinDocs(IEnumerable<int> withinDocIds);
        ITermToDoc GetLastTermToDocOfDoc(int headId);

        IEnumerable<ITermToDoc> GetAllDocOccurences(IEnumerable<int> TermIds);
        global::Common.SqlLite.IRepositoryConnection GetConnection();
        HashSet<int> GetDocumentsForTerm(IEnumerable<int> termIds);
        IEnumerable<int> GetTermsForDocument(int headId);
        IMetaDocument GetMetaDocument(int headId);
        IEnumerable<ITermToDoc> GetAllOccurencesForHead(int headId, IEnumerable<int> TermIds);
        IEnumerable<ITermToDoc> GetAllDocOccurencesWithin(IEnumerable<int> TermIds, IEnumerable<int> DocIds);
        /// <summary>
        /// Takes the same kind of inputs as GetAllDocOccurencesWithin, a set of term ids and a set
        /// of head ids, as a separate indexed variant.
        /// </summary>
        IEnumerable<ITermToDoc> GetAllDocOccurencesWithinIndexed(IEnumerable<int> TermIds, IEnumerable<int> headId);
        Dictionary<int, List<IHitConnectorRange>> GetRelatedHighlights(HashSet<int> fieldIds);
        IEnumerable<int> GetAllDocsForTermWithin(IEnumerable<int> terms, IEnumerable<int> filter);
        HashSet<int> GetTitlesForTerm(int termId);
        IEnumerable<ITermToDoc> GetTermToDocForTerms(IEnumerable<int> termIds);
        IEnumerable<IIntValuePair> GetTerms(IEnumerable<int> termIds);
        HashSet<int> GetTermsForField(HashSet<int> fieldIds);

        IEnumerable<IIntValuePair> ResolveTermTermList(IList<IQueryToken> term);
        IEnumerable<IIntValuePair> ResolveFieldTermList(IList<IQueryToken> term);
        IExtendedHeader GetHeader(int key);
        /// <summary>
        /// withTitleOnly is true when the caller omits it.
        /// </summary>
        IEnumerable<IExtendedHeader> GetChildrenHeadersForParent(int id, bool withTitleOnly = true);
        int GetHeaderCount();
        ICollection<int> EveryDoc { get; }
        IEnumerable<IExtendedHeader> RootHeaders { get; }
        /// <summary>
        /// Builds a title path for a head within a collection. Elements are joined by
        /// pathSeparator, titles are shortened according to maxTitleLength and
        /// titleTruncationString, and withoutFirst, false by default, leaves out the first element.
        /// </summary>
        string GetTitlePath(string collectionId, int headId, string pathSeparator, int maxTitleLength, string titleTruncationString, bool withoutFirst = false);
        string GetTitle(int headId);
        void Close();
        int CountChildTitles(int headId);
        /// <summary>
        /// Takes a head id, a term position and a range, and returns term id/value pairs around
        /// that position.
        /// </summary>
        IEnumerable<IIntValuePair> GetTermsAroundPositionInHead(int headId, int position, int range);
        /// <summary>
        /// These two convert between a persistent document string and an int header id, in opposite
        /// directions.
        /// </summary>
        int TranslatePersistentDocToHeader(string persistentDoc);
        string TranslateHeaderToPersistentDoc(int headId);

    }
}
