namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Keys of the stored community settings.
    /// </summary>
    public enum CommunityConfigKey
    {
    }
}
