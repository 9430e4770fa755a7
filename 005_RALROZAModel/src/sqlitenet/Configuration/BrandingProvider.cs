/*
 * Reads the branding for one device type from the repository database once, in the constructor,
 * and keeps it in memory with the library configurations. The connection is closed before the
 * constructor returns, so later reads and AddLibraryConfiguration work only on these copies.
 */
using Common.Communication;
using Interfaces.Model.Configuration;
using RALROZA.Model.Interfaces.Configuration;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// Reads the branding of one device type and the installed library configurations from the
    /// branding repository database (built from BrandingRepository.sql).
    /// </summary>
    public class BrandingProvider : IBrandingProvider
    {
        private readonly List<ILibraryConfig> installedLibraryConfigurations;

        public IEnumerable<ILibraryConfig> InstalledLibraryConfigurations => installedLibraryConfigurations;
        public IAppBrandingConfiguration ApplicationBranding { get; }

        public BrandingProvider(string repositoryPath, string deviceType, string rootPath, string appVersion, string versionCode)
        {
            using (SQLiteConnection repository = SqliteKey.Open(repositoryPath, null))
            {
                // Find looks the row up by its primary key, DeviceType.
                AppBrandingConfiguration branding = repository.Find<AppBrandingConfiguration>(deviceType);
                if (branding == null)
                {
                    // A missing row is fatal, because the provider cannot be built without
                    // branding.
                    throw new Exception("The branding repository has no branding for device type " + deviceType + ".");
                }

                // Initialize runs before the branding is exposed through ApplicationBranding, so
                // its paths and regexes are set by the time anyone reads it.
                branding.Initialize(rootPath, appVersion, versionCode,
                    repository.Query<AppBrandingConfigInternationalization>("SELECT * FROM AppBrandingInternationalization WHERE DeviceType = ?", deviceType));
                ApplicationBranding = branding;
                installedLibraryConfigurations = repository.Table<LibraryConfigComm>().ToList<ILibraryConfig>();
            }
        }

        public void AddLibraryConfiguration(ILibraryConfig config)
        {
            // Adds to the in-memory list only; nothing is written back to the repository.
            installedLibraryConfigurations.Add(config);
        }
    }
}
