namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Kind of a migration conflict.
    /// </summary>
    public enum ConflictType
    {
    }
}
