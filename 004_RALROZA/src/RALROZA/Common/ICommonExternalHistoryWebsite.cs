/*
 * Pairs an int Id with a path string for external website history entries.
 */
namespace RALROZA.Common
{
    public interface ICommonExternalHistoryWebsite
    {
        int Id { get; set; }
        string Path { get; set; }
    }
}
