using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// A resource of a book, such as an image or a stylesheet.
    /// </summary>
    public interface IResource : ICommonResource
    {
    }
}
