/*
 * Name and value string pair stored as a disposable basic model with an id.
 */
namespace RALROZA.Common
{ 
    public interface ICommonBookMeta : IBasicModel
    {       
        string Name { get; set; }
        string Value { get; set; }
    }
}
