namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Sort order of annotations.
    /// </summary>
    public enum AnnotationSorting
    {
    }
}
