namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Font size setting.
    /// </summary>
    public enum FontSizes
    {
    }
}
