using RALROZA.Common;

namespace RALROZA.Model.Interfaces.MetaContent
{
    /// <summary>
    /// Title, description and type of a resource.
    /// </summary>
    public interface IResourceMeta : ICommonResourceMeta
    {
    }
}
