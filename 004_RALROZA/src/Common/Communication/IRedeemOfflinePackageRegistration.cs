/*
 * Request pattern and terminal request that adds only a License Guid.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IRedeemOfflinePackageRegistration : IRequestPattern, ITerminalRequest
    {
        Guid License { get; set; }
    }
}
