using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// A term of a book's index.
    /// </summary>
    public interface ITerm : ICommonTerm
    {
    }
}
