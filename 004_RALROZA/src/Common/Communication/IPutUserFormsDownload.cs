/*
 * Form download request for one title. ServerTimeStamp is a DateTime sent along with the request.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPutUserFormsDownload : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid TitleRef { get; set; }

        DateTime ServerTimeStamp { get; set; }
    }
}
