using Common.Utility;
using SQLite;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// One stored value per pair type and local user.
    /// </summary>
    public class ConfigPair
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public ConfigPairType Type { get; set; }
        public int UserId { get; set; }
        public string Value { get; set; }
    }
}
