/*
 * Describes a hierarchy node by its Guid, its parent's Guid, a name and encoded bytes, plus two
 * bitwise ability sets, where Read|Update gives 6.
 */
using System;
namespace RALROZA.Common
{

    [Flags]
    public enum BuildHierarchyAbility
    {
        Undefined = 0,
        Create = 1,
        Read = 2,
        Update = 4,
        Delete = 8
    }

    public partial interface IBuildHierarchy
    {
        Guid SSGuid { get; set; }
        Guid Parent { get; set; }
        BuildHierarchyAbility Abilities { get; set; }
        BuildHierarchyAbility SubAbilities { get; set; }
        string Name { get; set; }
        byte[] EncodedSpecialization { get; set; }
    }
}
