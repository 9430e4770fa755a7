/*
 * Document model that holds its content as a single string Value.
 */
namespace RALROZA.Common
{
    public interface ICommonDocument : IBasicModel
    {
        string Value { get; set; }
    }
}
