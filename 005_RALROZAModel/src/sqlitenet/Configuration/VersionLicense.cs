/*
 * Row type linking a user to a license for a local version, with its version and title references
 * and its last sync and view times. It carries no logic.
 */
using RALROZA.Model.Interfaces.Configuration;
using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    public class VersionLicense : IVersionLicense
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int LocalVersionId { get; set; }
        [Indexed]
        public int UserId { get; set; }
        public Guid VersionRef { get; set; }
        public Guid TitleRef { get; set; }
        public DateTime LastUCSync { get; set; }
        public DateTime LastViewed { get; set; }
    }
}
