/*
 * Stored name and value string pair with an int id, the data counterpart of ICommonBookMeta.
 */
namespace RALROZA.Common
{
    public interface IBookMetaData : IData
    {
        int Id { get; set; }
        string Name { get; set; }
        string Value { get; set; }
    }
}
