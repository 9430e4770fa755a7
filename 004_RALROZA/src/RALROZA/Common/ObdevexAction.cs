/*
 * Actions passed to GetStoreListingProductsRequest alongside batch size and index; zero, and so
 * the default, is Append.
 */
namespace RALROZA.Common
{
    public enum ObdevexAction
    {
        Append = 0,
        Prepend = 1,
        Insert = 2,
        NavAppend = 3,
        MoreBack = 4,
        MoreForward = 5,
        Initialize = 6,
        Refresh = 7,
        Update = 8
    }
}
