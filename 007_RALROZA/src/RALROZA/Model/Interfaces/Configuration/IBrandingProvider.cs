/*
 * Declares a get-only sequence of installed library configurations, a method that adds one, and a
 * get-only application branding configuration. Because the sequence has no setter, additions go
 * through the method.
 */
using Common.Communication;
using Interfaces.Model.Configuration;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IBrandingProvider
    {
        IEnumerable<ILibraryConfig> InstalledLibraryConfigurations { get;}
        void AddLibraryConfiguration(ILibraryConfig config);
        IAppBrandingConfiguration ApplicationBranding { get; }
    }
}
