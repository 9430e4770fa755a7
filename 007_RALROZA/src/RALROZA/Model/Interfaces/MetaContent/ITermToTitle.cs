using RALROZA.Common;

namespace RALROZA.Model.Interfaces.MetaContent
{
    /// <summary>
    /// A term occurrence in a title.
    /// </summary>
    public interface ITermToTitle : ICommonTermToTitle, IModel
    {
        int Id { get; set; }
    }
}
