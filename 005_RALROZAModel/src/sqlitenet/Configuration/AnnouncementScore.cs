using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// The score of one announcement, as the server last sent it for the publisher.
    /// </summary>
    public class AnnouncementScore
    {
        [PrimaryKey]
        public Guid AnnouncementRef { get; set; }
        [Indexed]
        public Guid PublisherRef { get; set; }
        public int Score { get; set; }
    }
}
