using RALROZA.Common;
using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// A reading session kept on the device until the server has taken it.
    /// </summary>
    public class LocalActivity : IActivity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int UserId { get; set; }
        public Guid TitleRef { get; set; }
        public DateTime StartTime { get; set; }
        public int Duration { get; set; }
        public string IPAddr { get; set; }
    }
}
