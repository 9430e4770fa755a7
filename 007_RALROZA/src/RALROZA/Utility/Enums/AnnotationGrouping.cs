namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Grouping of annotations.
    /// </summary>
    public enum AnnotationGrouping
    {
    }
}
