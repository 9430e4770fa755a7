/*
 * Integer tags with gaps: no member holds 0, 3, 4 or 5.
 */
namespace RALROZA.Common
{
    public enum EncodingEnumeration
    {
        VersionMeta = 1,
        TitleAspectImages = 2,
        BuildHierarchy = 6,
        EnhancedPanCollection = 7,
        InstructionSet = 8,
        EnhancedCorrelatedIds = 9
    }
}
