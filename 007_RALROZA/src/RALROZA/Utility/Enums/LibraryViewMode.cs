namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// How the library is shown.
    /// </summary>
    public enum LibraryViewMode
    {
    }
}
