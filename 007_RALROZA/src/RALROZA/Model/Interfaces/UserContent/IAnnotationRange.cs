/*
 * Adds a spine id to the common annotation range fields.
 */
using RALROZA.Common;

namespace RALROZA.Model.Interfaces.UserContent
{
    public interface IAnnotationRange : ICommonAnnotationRange
    {
        int Spine { get; set; }
    }
}
