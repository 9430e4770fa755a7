/*
 * Declares one community configuration entry: an id, a typed key, a string value and an optional
 * version id.
 */
using RALROZA.Utility.Enums;

namespace Interfaces.Model.Community;
public interface ICommunityConfig
{
    int Id { get; set; }
    CommunityConfigKey Key { get; set; }
    string Value { get; set; }
    int? VersionId { get; set; }
}
