/*
 * Config entry keyed by an int Id, with its value held as raw bytes.
 */
namespace RALROZA.Common
{
    public interface ICommonConfig
    {
        int Id { get; set; }
        byte[] Value { get; set; }
    }
}
