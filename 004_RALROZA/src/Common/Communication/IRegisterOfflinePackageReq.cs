/*
 * Request pattern and terminal request that adds only a numeric UserId.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IRegisterOfflinePackageReq : IRequestPattern, ITerminalRequest
    {
        long UserId { get; set; }
    }
}
