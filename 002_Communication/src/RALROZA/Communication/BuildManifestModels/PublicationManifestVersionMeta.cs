namespace RALROZA.Communication.BuildManifestModels
{
    /// <summary>
    /// The version metadata block of a publication manifest; the manifest only creates it empty.
    /// </summary>
    public class PublicationManifestVersionMeta
    {
    }
}
