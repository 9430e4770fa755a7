/*
 * Declares the read side of a book's content store. Callers fetch document text by reader state or
 * head id, page through spine documents in batches, and look up resources, fields, terms and spine
 * entries. Term queries pass a list of query tokens and get back int/value pairs. The store is
 * released through Dispose or Close.
 */
using RALROZA.Common;
using RALROZA.Utility.Interfaces;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Content
{
    public interface IContent
    {
        string GetNextDocument(RALROZA.Views.Interfaces.IReaderStat headerCopy);
        string GetPreviousDocument(RALROZA.Views.Interfaces.IReaderStat headerCopy);
        string GetDocument(RALROZA.Views.Interfaces.IReaderStat headerOrginal);
        string GetDocumentContent(int headId);
        /// <summary>
        /// Both batch methods take a starting spine id and how many spine documents to return.
        /// </summary>
        IEnumerable<ISpineDoc> GetSeveralNextDocuments(int spineId, int count);
        IEnumerable<ISpineDoc> GetSeveralPrevDocuments(int spineId, int count);
        IEnumerable<ITerm> Terms { get; set; }
        void Dispose();
        IContentSegment CreateContentSegment(RALROZA.Views.Interfaces.IReaderStat readerStat);
        IResource GetResource(int resourceId);
        IResource GetResourceByName(string resourceName);
        IEnumerable<IResource> GetResourcesByType(ResourceType resourceType);
        IEnumerable<IResource> GetAboutResources(IEnumerable<int> ids);
        string GetField(int fId);
        ITitleDocIdRef GetDocumentIdReference(int docIdRefId);
        IEnumerable<IIntValuePair> MatchTerms(IList<IQueryToken> term);
        string GetTermString(int tId);
        ISpine GetSpine(int id);
        void Close();
        IEnumerable<IField> GetFields();
    }
}
