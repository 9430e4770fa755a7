/*
 * LibraryLastRefresh is 0, the default, and BookOpens is 1.
 */
namespace Common.Utility
{
    public enum ConfigPairType
    {
        LibraryLastRefresh,

        BookOpens,
    }
}
