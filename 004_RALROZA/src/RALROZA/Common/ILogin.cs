/*
 * Login request carrying protocol id, session reference, credentials, device id and description, a
 * license reference, two Aspect integers and an AppConfigId.
 */
using System;

namespace RALROZA.Common;

public interface ILogin : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    string UserName { get; set; }
    string Password { get; set; }
    string DeviceId { get; set; }
    string Description { get; set; }
    Guid LicenseRef { get; set; }

    int Aspect1 { get; set; }
    int Aspect2 { get; set; }

    string AppConfigId { get; set; }

}
