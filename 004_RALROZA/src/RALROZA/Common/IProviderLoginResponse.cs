/*
 * Provider login reply holding every ILoginResponse field plus the user name, a SaltedValue string
 * and the user's permissions as IPermission items.
 */
using System;
using System.Collections.Generic;
using Common.Communication;

namespace RALROZA.Common;

public interface IProviderLoginResponse {
    StatusCode Status { get; set; }
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid UserRef { get; set; }
    long Notification { get; set; }
    string UserName { get; set; }
    string SaltedValue { get; set; }
    IEnumerable<IPermission> UserPermissions { get; set; }

}
