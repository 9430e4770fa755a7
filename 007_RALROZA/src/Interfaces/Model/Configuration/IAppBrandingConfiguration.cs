using RALROZA.Common;
using RALROZA.Utility;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Interfaces.Model.Configuration
{
    /// <summary>
    /// Branding values are read-only, so a configuration is fixed once it has been built.
    /// </summary>
    public interface IAppBrandingConfiguration
    {
        string BrandKey { get; }                                            //AND ANH
        /// <summary>
        /// Version is the platform version, not the app version, which FormattedAppVersion and
        /// ShortAppVersion carry.
        /// </summary>
        string Version { get; }                                             //AND ANH (Platform Version)
        string FormattedAppVersion { get; }                                 //AND ANH
        string ShortAppVersion { get; }                                     //AND ANH
        string BuildNumber { get; }                                         //AND ANH
        /// <summary>
        /// The path members are built from StorageFolder and RootPath by the implementation, so
        /// they stay consistent with each other.
        /// </summary>
        string StorageFolder { get; }                                       //AND ANH
        string ConfigurationName { get; }                                   //AND ANH
        string RootPath { get; }                                            //AND ANH
        string LogPath { get; }                                             //AND ANH
        string DownloadsPath { get; }                                       //AND ANH
        string SiteUrl { get; }                                             //AND ANH
        string LinkingSiteUrl { get; }                                      //AND ANH
        string VersionningSiteUrl { get; }                                  //AND ANH
        /// <summary>
        /// The two regexes are compiled once and reused for link checks; changing a pattern changes
        /// which links are routed outside the app.
        /// </summary>
        Regex VuforiaRegex { get; }                                         //ALSO ANH
        Regex ExternalLinkRegex { get; }                                    //AND ANH
        string DeviceDescription { get; }                                   //AND ANH
        /// <summary>
        /// A language missing from this dictionary has no branding text, so callers look up with
        /// TryGetValue or fall back to another language.
        /// </summary>
        IDictionary<Languages, IAppBrandingConfigInternationalization> Internationalizations { get; }   //AND ANH
        bool CanAddLibraries { get; }                                       //AND ANH
        /// <summary>
        /// AppCanOverrideUrls governs whether the URL members above may be replaced at run time.
        /// </summary>
        bool AppCanOverrideUrls { get; }                                    //AND ANH
        /// <summary>
        /// These two flags are marked for one platform build only.
        /// </summary>
        bool AvailableTitlesSectionDisabled { get; }                        //AND
        bool AvailableTitlesSectionDefaultsCollapsed { get; }               //AND
    
    
    
    }
}
