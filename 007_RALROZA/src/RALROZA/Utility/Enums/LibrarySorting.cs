namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Sort order of the library.
    /// </summary>
    public enum LibrarySorting
    {
    }
}
