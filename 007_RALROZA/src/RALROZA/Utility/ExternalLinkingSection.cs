namespace RALROZA.Utility
{
    /// <summary>
    /// A part of a link into the app.
    /// </summary>
    public enum ExternalLinkingSection
    {
        Operation,
        Hit,
        Resource,
        Block,
    }
}
