/*
 * Row type for one user's license to a title, stored in the local configuration database.
 * sqlite-net maps each property to a column of the same name, so renaming a property changes the
 * column it reads and writes. The class holds plain values and no logic.
 */
using RALROZA.Model.Interfaces.Configuration;
using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    public class TitleLicense : ITitleLicense
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int LocalTitleId { get; set; }
        public Guid TitleRef { get; set; }
        public Guid PublisherRef { get; set; }
        /// <summary>
        /// sqlite-net builds an index on this column when it creates the table, which serves
        /// queries that filter license rows by user.
        /// </summary>
        [Indexed]
        public int UserId { get; set; }
        public bool IsDownloaded { get; set; }
        public DateTime LastUCSync { get; set; }
        public DateTime OfflineTimeDurationElapsed { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int OfflineLogins { get; set; }
        public DateTime LastViewed { get; set; }
        public int InitialOfflineLogins { get; set; }
        public int OfflineAccessDuration { get; set; }
        public short DurationType { get; set; }
        public short ContentPermissions { get; set; }
        public bool AccessAfterExpiration { get; set; }
        public int CurrentVersion { get; set; }
        public DateTime LastCopyRequest { get; set; }
        public int RemainingCopyTerms { get; set; }
        public bool IsConditionallyLicensed { get; set; }
    }
}
