/*
 * Declares a settable record with an Id, a VersionFrom and VersionTo pair, a UserId, an IsComplete
 * flag and a LastSyncCheck time.
 */
using System;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IMigrationSet
    {
        int Id { get; set; }
        int VersionFrom { get; set; }
        int VersionTo { get; set; }
        int UserId { get; set; }
        bool IsComplete { get; set; }
        DateTime LastSyncCheck { get; set; }

    }
}
