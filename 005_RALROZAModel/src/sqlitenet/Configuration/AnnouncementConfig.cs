/*
 * Holds one setting per AnnouncementConfigKey; Key is the primary key, so storing a key again
 * replaces its value.
 */
using RALROZA.Utility.Enums;
using SQLite;

namespace RALROZA.Model.sqlitenet.Configuration
{
    public class AnnouncementConfig
    {
        [PrimaryKey]
        public AnnouncementConfigKey Key { get; set; }
        public string Value { get; set; }
    }
}
