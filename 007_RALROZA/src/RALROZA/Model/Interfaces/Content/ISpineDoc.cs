using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Content
{
    /// <summary>
    /// A spine entry together with its document text.
    /// </summary>
    public interface ISpineDoc : ICommonSpine
    {
        string Value { get; set; }
    }
}
