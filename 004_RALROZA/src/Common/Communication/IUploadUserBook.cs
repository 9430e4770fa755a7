/*
 * Upload request carrying the whole book inline as BookBytes, together with a BookName and a
 * FileName.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IUploadUserBook : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        string BookName { get; set; }

        string FileName { get; set; }

        byte[] BookBytes { get; set; }
    }
}
