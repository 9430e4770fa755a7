/*
 * Holds the per-language branding texts for one device type; BrandingProvider selects them by
 * DeviceType and AppBrandingConfiguration keys them by Language.
 */
using Interfaces.Model.Configuration;
using RALROZA.Common;
using SQLite;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// A row of the branding repository's AppBrandingInternationalization table.
    /// </summary>
    [Table("AppBrandingInternationalization")]
    public class AppBrandingConfigInternationalization : IAppBrandingConfigInternationalization
    {
        public string DeviceType { get; set; }
        /// <summary>
        /// A second row with the same Language for one device type makes ToDictionary in Initialize
        /// throw ArgumentException.
        /// </summary>
        public Languages Language { get; set; }
        public string AppTitle { get; set; }
        public string Author { get; set; }
        public string ProductUrl { get; set; }
        public string ShortcutString { get; set; }
        public string CreatorName { get; set; }
    }
}
