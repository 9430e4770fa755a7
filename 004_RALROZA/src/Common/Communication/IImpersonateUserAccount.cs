/*
 * Combines IRequestPattern and ITerminalRequest, adding a device Guid and a numeric UserId.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IImpersonateUserAccount : IRequestPattern, ITerminalRequest
    {
        Guid DeviceId { get; set; }

        long UserId { get; set; }
    }
}
