/*
 * Declares two settable ints, a resource id and a version id, with a string Content.
 */
using RALROZA.Utility.Enums;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IAboutListResources
    {
        int ResourceId { get; set; }

        string Content { get; set; }
        int VersionId { get; set; }
    }
}
