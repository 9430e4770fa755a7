/*
 * Row type for a local user, whose identity is its Id alone. CompareTo, Equals and GetHashCode all
 * use Id, so two rows with the same Id count as the same pair in sets and sorts, and a null other
 * compares as Id 0.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.Configuration;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// A local user of this device. LastOpenedVersionIDs is kept in the LastOpenedVersions column
    /// as comma-separated ids.
    /// </summary>
    public class User : IUser
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Value { get; set; }
        public string ASaltedPassword { get; set; }
        public string UserUID { get; set; }
        public string SessionUID { get; set; }
        public bool RememberMe { get; set; }
        public bool IsAutomaticUpdatesEnabled { get; set; }
        public string LibraryKey { get; set; }
        public Guid DeviceId { get; set; }
        public bool IsAnonymous { get; set; }
        public string LastOpenedVersions { get; set; }
        public bool LogsInWithSso { get; set; }
        public string DisplayName { get; set; }

        [Ignore]
        public HashSet<int> LastOpenedVersionIDs
        {
            // Each read builds a fresh set, so adding to the returned set changes nothing until
            // the set is assigned back. Example: "3,,7" gives {3, 7}, and a null column gives an
            // empty set. A non-numeric entry makes int.Parse throw.
            get { return new HashSet<int>((LastOpenedVersions ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)); }
            set { LastOpenedVersions = value == null ? null : string.Join(",", value); }
        }

        public int CompareTo(IIntValuePair other)
        {
            return Id.CompareTo(other?.Id ?? 0);
        }

        public bool Equals(IIntValuePair other)
        {
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
