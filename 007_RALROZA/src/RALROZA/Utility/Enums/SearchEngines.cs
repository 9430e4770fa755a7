namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Search engine setting.
    /// </summary>
    public enum SearchEngines
    {
    }
}
