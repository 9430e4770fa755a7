/*
 * Maps a given path to a platform-specific string through one method.
 */
namespace RALROZA.Interfaces
{
    public interface ICK
    {
        string GetPlatformString(string path);
    }
}
