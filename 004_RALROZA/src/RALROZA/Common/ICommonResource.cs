/*
 * Resource model whose content is held as raw bytes.
 */
namespace RALROZA.Common
{
    public interface ICommonResource : IBasicModel
    {
        byte[] Value { get; set; }
    }
}
