namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Sort order of annotation types.
    /// </summary>
    public enum AnnotationTypeSorting
    {
    }
}
