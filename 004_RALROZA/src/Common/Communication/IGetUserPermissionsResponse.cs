/*
 * Permission result: a status, read-only IPermission entries and a long Notification value.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetUserPermissionsResponse
    {
        StatusCode Status { get; set; }

        IEnumerable<IPermission> UserPermissions { get; }

        long Notification { get; set; }
    }
}
