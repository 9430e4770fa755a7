namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// The kind of item a search result header stands for.
    /// </summary>
    public enum SearchHeaderType
    {
        Content,
        Annotation,
        UserFormSubmission,
    }
}
