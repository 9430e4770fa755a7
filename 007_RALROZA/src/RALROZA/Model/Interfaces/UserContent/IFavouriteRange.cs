/*
 * Adds a spine id to the common favourite range fields.
 */
using RALROZA.Common;

namespace RALROZA.Model.Interfaces.UserContent
{
    public interface IFavouriteRange : ICommonFavouriteRange
    {
        int Spine { get; set; }
    }
}
