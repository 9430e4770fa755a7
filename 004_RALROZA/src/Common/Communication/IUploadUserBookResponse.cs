/*
 * Upload result giving the book name and the title and version Guids, alongside the status,
 * protocol id and session.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IUploadUserBookResponse
    {
        string BookName { get; set; }

        Guid TitleRef { get; set; }

        Guid VersionRef { get; set; }

        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }
}
