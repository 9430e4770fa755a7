/*
 * Registration result: status, protocol id, Notification, a PassPhrase string, and a License Guid
 * of the same type that IRedeemOfflinePackageRegistration takes.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IRegisterOfflinePackageResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        long Notification { get; set; }

        string PassPhrase { get; set; }

        Guid License { get; set; }
    }
}
