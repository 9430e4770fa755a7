/*
 * Exposes a regex pattern string that defines tokens for indexing.
 */
namespace RALROZA.Indexer.Interfaces
{
    public interface IIndexTokenizer
    {
        string TokenRegexPattern { get; }
    }
}
