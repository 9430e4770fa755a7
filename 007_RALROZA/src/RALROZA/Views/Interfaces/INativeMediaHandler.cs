/*
 * Declares the platform hooks for opening URLs, document content by ResourceType, offline
 * resources, argument resources with a query and Vuforia links, and for setting a default
 * language.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Model.Interfaces.MetaContent;

namespace RALROZA.Views.Interfaces;

public interface INativeMediaHandler
{
    void OpenUrl(string url);

    bool OpenDoc(string pageContent, string pageTitle, ResourceType type, bool silent = false);

    void OpenDocOffline(IResource resource, IResourceMeta meta);

    /// <summary>
    /// Offline opening takes either a resource with its meta, or raw bytes with a type and a title.
    /// </summary>
    void OpenDocOffline(byte[] resource, ResourceType type, string title);

    void SetDefault(Languages lang);

    void OpenArgumentResource(IResource resource, IResourceMeta meta, string query);

    void OpenVuforiaLink(string dataStringData);
}
