/*
 * Adds section and location strings and a spine id to the common favourite fields.
 */
using RALROZA.Common;

namespace RALROZA.Model.Interfaces.UserContent
{
    public interface IFavourite : ICommonFavourite
    {
        string Section { get; set; }
        string Location { get; set; }
        int Spine { get; set; }
    }
}
