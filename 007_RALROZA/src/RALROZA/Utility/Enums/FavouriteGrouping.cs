namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Grouping of favourites.
    /// </summary>
    public enum FavouriteGrouping
    {
    }
}
