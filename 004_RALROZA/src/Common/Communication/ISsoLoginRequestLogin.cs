/*
 * Sign-on login request: user name and auth token, device id and description, two integer Aspect
 * values, an app config id, the provider type, a publisher Guid and a tenant override string.
 * DeviceId is a string here, while IImpersonateUserAccount takes a Guid.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface ISsoLoginRequestLogin : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        string UserName { get; set; }

        string AuthToken { get; set; }

        string DeviceId { get; set; }

        string Description { get; set; }

        int Aspect1 { get; set; }

        int Aspect2 { get; set; }

        string AppConfigId { get; set; }

        AuthProviderType Provider { get; set; }

        Guid PublisherRef { get; set; }

        string TenantIdOverride { get; set; }
    }
}
