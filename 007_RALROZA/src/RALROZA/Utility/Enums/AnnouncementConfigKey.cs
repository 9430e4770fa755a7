namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Keys of the stored announcement settings.
    /// </summary>
    public enum AnnouncementConfigKey
    {
        LastParsedDate,
    }
}
