/*
 * Declares a settable title licence for one UserId, with a local title id and Guid title and
 * publisher references. It holds start, end, sync, view and copy-request times, offline login
 * counts with their initial value, and an offline access duration. It also holds flags for
 * download state, access after expiration and conditional licensing, plus a CurrentVersion int and
 * remaining copy terms.
 */
using RALROZA.Utility.Enums;
using System;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface ITitleLicense
    {
        int Id { get; set; }
        int LocalTitleId { get; set; }
        Guid TitleRef { get; set; }
        Guid PublisherRef { get; set; }
        int UserId { get; set; }
        bool IsDownloaded { get; set; }
        DateTime LastUCSync { get; set; }
        DateTime OfflineTimeDurationElapsed { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        int OfflineLogins { get; set; }
        DateTime LastViewed { get; set; }
        int InitialOfflineLogins { get; set; }
        int OfflineAccessDuration { get; set; }
        /// <summary>
        /// DurationType and ContentPermissions are plain shorts, not enums, so the type alone does
        /// not limit which values are valid.
        /// </summary>
        short DurationType { get; set; }
        short ContentPermissions { get; set; }
        bool AccessAfterExpiration { get; set; }
        int CurrentVersion { get; set; }
        DateTime LastCopyRequest { get; set; }
        int RemainingCopyTerms { get; set; }
        bool IsConditionallyLicensed { get; set; }
    }
}
