using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// A resource name stored with a title.
    /// </summary>
    public interface ITitleResource : IPanModel
    {
    }
}
