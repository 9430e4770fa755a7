namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Which book of a migration a value belongs to.
    /// </summary>
    public enum MigratingBook
    {
        Old,
        New,
    }
}
