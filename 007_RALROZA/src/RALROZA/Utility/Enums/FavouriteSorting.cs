namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Sort order of favourites.
    /// </summary>
    public enum FavouriteSorting
    {
    }
}
