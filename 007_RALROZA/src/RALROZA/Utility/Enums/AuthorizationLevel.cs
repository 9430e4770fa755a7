namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Who may call a view route.
    /// </summary>
    public enum AuthorizationLevel
    {
        Anonymous,
        User,
    }
}
