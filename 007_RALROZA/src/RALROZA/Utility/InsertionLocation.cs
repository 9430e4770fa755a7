namespace RALROZA.Utility
{
    /// <summary>
    /// A place where content was inserted during a migration.
    /// </summary>
    public class InsertionLocation
    {
    }
}
