namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Expansion state of a library section.
    /// </summary>
    public enum SectionState
    {
    }
}
