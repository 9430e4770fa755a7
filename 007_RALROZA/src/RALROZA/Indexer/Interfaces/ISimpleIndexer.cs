/*
 * Indexes plain strings or XML text nodes. Both methods take a caller-owned list, named for
 * appending ordered content, and return an int. Terms are exposed as read-only maps from term to
 * int and from int to term.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace RALROZA.Indexer.Interfaces
{
    public interface ISimpleIndexer
    {
        ReadOnlyDictionary<string, int> UniqueTerms { get; }
        ReadOnlyDictionary<string, int> VersionSpecficTerms { get; }
        ReadOnlyDictionary<int, string> TermLookup { get; }
        int IndexString(List<int> AppendingOrderedContent, string StringToBeIndexed);
        int IndexXMLTextNode(List<int> AppendingOrderedContent, System.Xml.XmlReader reader);
    }
}
