using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// Records that a user has rated an announcement, so that each user rates it once.
    /// </summary>
    public class AnnouncementRating
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string UserUID { get; set; }
        public Guid AnnouncementRef { get; set; }
    }
}
