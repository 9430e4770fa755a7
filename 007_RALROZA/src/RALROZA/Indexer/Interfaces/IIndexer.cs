using System.Collections.Concurrent;
using System.Collections.Generic;

namespace RALROZA.Indexer.Interfaces
{
    /// <summary>
    /// The delegate reads the current XML node and returns a field name for it.
    /// </summary>
    public delegate string FieldMatcherDelegate(System.Xml.XmlReader reader);
    /// <summary>
    /// Provides methods capable of scanning textual content and generating search information ie. a search index.
    /// </summary>
    public interface IIndexer
    {
        List<string> Terms { get; }
        /// <summary>
        /// ContentMeta maps each term to the positions where it occurs.
        /// </summary>
        Dictionary<string, List<int>> ContentMeta { get; }
        Dictionary<string, List<RALROZA.Utility.ContentRange>> FieldMeta { get; }
        Dictionary<string, List<string>> FieldTermMeta { get; }
        /// <summary>
        /// Index fills Terms and the meta dictionaries from the content.
        /// </summary>
        void Index(string content);
    }
}
