using RALROZA.Common;

namespace RALROZA.Model.Interfaces.MetaContent
{
    /// <summary>
    /// A document's content ids with its field and term links.
    /// </summary>
    public interface IMetaDocument : ICommonMetaDocument
    {
    }
}
