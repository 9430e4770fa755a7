using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// A document id reference of a title, pointing at a header.
    /// </summary>
    public interface ITitleDocIdRef : IPanModel
    {
        int HeadId { get; set; }
    }
}
