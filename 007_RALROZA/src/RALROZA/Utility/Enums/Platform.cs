namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// The platform the app runs on. iOs is another spelling of iOS.
    /// </summary>
    public enum Platform
    {
        Android,
        iOS,
        Windows,
        Mac,
        Desktop,
        MAUI,
        Browser,
        iOs = iOS,
    }
}
