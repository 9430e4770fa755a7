using RALROZA.Model.Interfaces.Configuration;
using SQLite;

namespace RALROZA.Model.sqlitenet.Configuration
{
    public class A : IA
    {
        [PrimaryKey]
        public int a { get; set; }
        public string b { get; set; }
    }
}
