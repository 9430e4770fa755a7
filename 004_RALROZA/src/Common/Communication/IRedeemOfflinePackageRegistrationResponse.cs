/*
 * Redeem result: status, protocol id, a long Notification value and a PassPhrase string.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IRedeemOfflinePackageRegistrationResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        long Notification { get; set; }

        string PassPhrase { get; set; }
    }
}
