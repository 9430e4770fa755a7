/*
 * Response with a status, protocol id, session reference and a settable collection of
 * IUserUploadedTitle entries.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetProcessingUserTitlesResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId {  get; set; }

        Guid SessionRef { get; set; }

        IEnumerable<IUserUploadedTitle> UploadedTitles { get; set; }
    }
}
