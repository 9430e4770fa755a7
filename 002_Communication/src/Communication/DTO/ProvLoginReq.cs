/*
 * A protobuf login request through an external auth provider. It carries the same ten fields as
 * LoginReq under the same tag numbers 1 to 10, plus the provider type at tag 11 and its token at
 * tag 12. The class only carries these values; it neither checks nor transforms them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;

namespace Communication.DTO;

[ProtoContract]
public class ProvLoginReq : IProviderLogin
{
    public ProvLoginReq() { }

    /// <summary>
    /// There are twelve arguments, assigned by name. The provider and token come last both here and
    /// in the tag order, while licenseRef is the final argument but tag 7.
    /// </summary>
    public ProvLoginReq(int protocolId, Guid sessionRef, string deviceId, string description, string userName, string password, int aspect1, int aspect2, string appConfigId, AuthProviderType provider, string token, Guid licenseRef)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        DeviceId = deviceId;
        Description = description;
        UserName = userName;
        Password = password;
        Aspect1 = aspect1;
        Aspect2 = aspect2;
        AppConfigId = appConfigId;
        Provider = provider;
        Token = token;
        LicenseRef = licenseRef;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public string UserName { get; set; }
    [ProtoMember(4)] public string Password { get; set; }
    [ProtoMember(5)] public string DeviceId { get; set; }
    [ProtoMember(6)] public string Description { get; set; }
    [ProtoMember(7)] public Guid LicenseRef { get; set; }
    [ProtoMember(8)] public int Aspect1 { get; set; }
    [ProtoMember(9)] public int Aspect2 { get; set; }
    [ProtoMember(10)] public string AppConfigId { get; set; }
    [ProtoMember(11)] public AuthProviderType Provider { get; set; }
    [ProtoMember(12)] public string Token { get; set; }
}
