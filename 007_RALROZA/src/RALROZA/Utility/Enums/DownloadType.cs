namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Kind of a version download.
    /// </summary>
    public enum DownloadType
    {
    }
}
