/*
 * Holds one device type's branding as stored, together with values that Initialize derives from
 * the app's start-up data: the root path, the version strings, compiled regexes and a lookup by
 * language. Until Initialize runs, those derived properties are null. LogPath and DownloadsPath
 * then throw, because Path.Combine rejects a null RootPath.
 */
using Interfaces.Model.Configuration;
using RALROZA.Common;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// A row of the branding repository's AppBranding table, one per device type. The paths are
    /// built from the app's root folder and StorageFolder, the versions from the app's own version.
    /// SiteUrl is the server the app talks to.
    /// </summary>
    [Table("AppBranding")]
    public class AppBrandingConfiguration : IAppBrandingConfiguration
    {
        [PrimaryKey]
        public string DeviceType { get; set; }
        public string BrandKey { get; set; }
        public string StorageFolder { get; set; }
        public string ConfigurationName { get; set; }
        public string SiteUrl { get; set; }
        public string LinkingSiteUrl { get; set; }
        public string VersionningSiteUrl { get; set; }
        public string VuforiaPattern { get; set; }
        public string ExternalLinkPattern { get; set; }
        public string DeviceDescription { get; set; }
        public bool CanAddLibraries { get; set; }
        public bool AppCanOverrideUrls { get; set; }
        public bool AvailableTitlesSectionDisabled { get; set; }
        public bool AvailableTitlesSectionDefaultsCollapsed { get; set; }

        /// <summary>
        /// This is the operating system's version from Environment.OSVersion, not the app's.
        /// </summary>
        public string Version => Environment.OSVersion.Version.ToString();
        /// <summary>
        /// Example: ShortAppVersion 2.1 and BuildNumber 57 give 2.1 (57).
        /// </summary>
        public string FormattedAppVersion => ShortAppVersion + " (" + BuildNumber + ")";
        public string ShortAppVersion { get; private set; }
        public string BuildNumber { get; private set; }
        public string RootPath { get; private set; }
        /// <summary>
        /// Example: RootPath /data/app gives /data/app/Logs/log.txt.
        /// </summary>
        public string LogPath => Path.Combine(RootPath, "Logs", "log.txt");
        public string DownloadsPath => Path.Combine(RootPath, "Downloads");
        public Regex VuforiaRegex { get; private set; }
        public Regex ExternalLinkRegex { get; private set; }
        public IDictionary<Languages, IAppBrandingConfigInternationalization> Internationalizations { get; private set; }

        public void Initialize(string rootPath, string appVersion, string versionCode, IEnumerable<AppBrandingConfigInternationalization> internationalizations)
        {
            // A null StorageFolder is treated as empty, so RootPath then equals rootPath itself.
            RootPath = Path.Combine(rootPath, StorageFolder ?? "");
            ShortAppVersion = appVersion;
            BuildNumber = versionCode;
            // A missing pattern falls back to $^, end of input before start of input. This cannot
            // match text holding any character other than a final newline, and it means both
            // regexes are never null.
            VuforiaRegex = new Regex(VuforiaPattern ?? "$^", RegexOptions.Compiled);
            ExternalLinkRegex = new Regex(ExternalLinkPattern ?? "$^", RegexOptions.Compiled);
            // Languages must be unique among the given rows; a repeated one makes ToDictionary
            // throw ArgumentException.
            Internationalizations = internationalizations.ToDictionary(i => i.Language, i => (IAppBrandingConfigInternationalization)i);
        }
    }
}
