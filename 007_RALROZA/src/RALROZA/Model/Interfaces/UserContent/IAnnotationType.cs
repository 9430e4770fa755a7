using RALROZA.Common;

namespace RALROZA.Model.Interfaces.UserContent
{
    /// <summary>
    /// A user's annotation type: its name and colour.
    /// </summary>
    public interface IAnnotationType : ICommonAnnotationType
    {
    }
}
