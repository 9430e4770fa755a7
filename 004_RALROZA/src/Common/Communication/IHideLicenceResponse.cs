/*
 * Hide-licence result: status, protocol id, session reference and a long Notification value.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IHideLicenceResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId {  get; set; }

        Guid SessionRef { get; set; }

        long Notification { get; set; }
    }
}
