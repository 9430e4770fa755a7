/*
 * Login result: status, protocol id, the session and user Guids, a Notification value and the
 * user's permissions.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface ISsoLoginResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid UserRef { get; set; }

        long Notification { get; set; }

        IEnumerable<IPermission> UserPermissions { get; set; }
    }
}
