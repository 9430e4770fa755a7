namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Kind of a library cell.
    /// </summary>
    public enum LibraryCellType
    {
        Normal,
    }
}
