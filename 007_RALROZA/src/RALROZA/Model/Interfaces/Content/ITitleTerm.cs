using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// A term stored with a title.
    /// </summary>
    public interface ITitleTerm : IPanModel
    {
    }
}
