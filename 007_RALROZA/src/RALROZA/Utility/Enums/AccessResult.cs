namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Outcome of checking whether a version may be opened.
    /// </summary>
    public enum AccessResult
    {
        NotLicensed,
        Expired,
        Granted,
    }
}
