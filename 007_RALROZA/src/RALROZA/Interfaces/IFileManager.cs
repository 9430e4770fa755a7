/*
 * Checks, creates and copies to paths assembled from parts, and opens new content storage under a
 * key as a pipeline.
 */
using RALROZA.Model.Interfaces.ComPipeline;

namespace RALROZA.Interfaces
{
    public interface IFileManager
    {
        bool ConfirmPath(params string[] parts);
        string CreatePath(params string[] parts);
        string CopyToPath(string originalPath, params string[] parts);
        IComPipeLine NewContentStorage(string newKey, params string[] parts);
    }
}
