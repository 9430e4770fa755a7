using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// A field of a book.
    /// </summary>
    public interface IField : ICommonField
    {
    }
}
