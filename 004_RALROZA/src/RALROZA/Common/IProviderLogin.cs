/*
 * Carries every ILogin field plus an AuthProviderType and a Token string, for logging in through
 * an authentication provider rather than by user name alone.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IProviderLogin : ITerminalRequest {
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
    AuthProviderType Provider { get; set; }
    string Token { get; set; }
}
