using RALROZA.Common;

namespace RALROZA.Utility.Interfaces
{
    /// <summary>
    /// One occurrence of a term in a header, at a term position.
    /// </summary>
    public interface ITermToDoc : ICommonTermToDoc
    {
        int Id { get; set; }
    }
}
