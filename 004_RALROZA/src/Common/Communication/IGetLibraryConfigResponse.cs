/*
 * Response for a library configuration fetch: a status, one config, and that library's localized
 * texts and about entries. Only Status has a setter.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetLibraryConfigResponse
    {
        StatusCode Status {  get; set; }

        ILibraryConfig LibraryConfig { get; }

        IEnumerable<ILibraryInternationalization> LibraryConfigInternationalizations { get; }

        IEnumerable<IAboutInfo> AboutInfos { get; }
    }
}
