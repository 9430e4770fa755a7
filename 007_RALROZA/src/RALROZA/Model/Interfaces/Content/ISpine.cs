using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// One entry of a book's reading order.
    /// </summary>
    public interface ISpine : ICommonSpine
    {
    }
}
