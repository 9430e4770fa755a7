using RALROZA.Utility.Enums;

namespace RALROZA.Utility.Interfaces
{
    /// <summary>
    /// One raw token of a query: its text, its type and whether a backslash escaped it.
    /// </summary>
    public interface IQueryToken
    {
        string Token { get; set; }
        TOKENTYPE Type { get; set; }
        bool Escaped { get; set; }
    }
}
