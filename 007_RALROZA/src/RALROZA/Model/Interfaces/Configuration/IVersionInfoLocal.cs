/*
 * Extends IVersionInfo with local int ids and Guid references. MetaInfo and VersionState use new
 * to hide any same-named base members with get-only IVersionMeta and VersionStatus types. Access
 * through this interface reaches these members, while access through IVersionInfo reaches the base
 * ones.
 */
using RALROZA.Common;
using RALROZA.Utility.Enums;
using System;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IVersionInfoLocal : IVersionInfo
    {
        int Id { get; set; }
        int PublisherId { get; set; }
        new IVersionMeta MetaInfo { get; }
        new VersionStatus VersionState { get; }
        int TitleId { get; set; }
        bool IsDownloaded { get; set; }
        string MoreInfo { get; set; }
        string Location { get; set; }
        Guid TitleRef { get; set; }
        Guid PublisherRef { get; set; }
    }
}
