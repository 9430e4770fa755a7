/*
 * Data-side config entry: an int Id with a byte array Value, mirroring ICommonConfig.
 */
namespace RALROZA.Common
{
    public interface IConfigData : IData
    {
        int Id { get; set; }
        byte[] Value { get; set; }
    }
}
