/*
 * Descriptive metadata for a resource: a title, a description and a ResourceType.
 */
namespace RALROZA.Common
{ 
    public interface ICommonResourceMeta : IBasicModel
    {
        string Title { get; set; }
        string Description { get; set; }
        ResourceType Type { get; set; }
    }
}
