/*
 * Declares a settable version licence with an Id, a local int version id, a UserId, Guid version
 * and title references, and LastUCSync and LastViewed times.
 */
using System;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IVersionLicense
    {
        int Id { get; set; }
        int LocalVersionId { get; set; }
        int UserId { get; set; }
        Guid VersionRef { get; set; }
        Guid TitleRef { get; set; }
        DateTime LastUCSync { get; set; }
        DateTime LastViewed { get; set; }
    }
}
