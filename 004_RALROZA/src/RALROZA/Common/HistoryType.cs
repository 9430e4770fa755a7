/*
 * Codes stored in ICommonHistoryItem.Type to tell kinds of history entry apart; zero means
 * unspecified.
 */
namespace RALROZA.Common
{
    public enum HistoryType
    {
        Unspecified = 0,
        Search = 1,
        LinkNavigation = 2,
        SearchResultNavigation = 3,
        TOCNavigation = 4,
        ScrubberNavigation = 5,
        AppClosure = 6,
        ResouceViewing = 7,
        ExternalWebsite = 8
    }
}
