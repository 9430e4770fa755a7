/*
 * A protobuf reply to a provider login. It repeats the five fields of LoginResponse under the same
 * tags and adds the user name, a salted value and the user's permissions at tags 6 to 8.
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
public class ProvLoginResponse : IProviderLoginResponse
{
    public ProvLoginResponse() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    [ProtoMember(4)] public Guid UserRef { get; set; }
    [ProtoMember(5)] public long Notification { get; set; }
    [ProtoMember(6)] public string UserName { get; set; }
    [ProtoMember(7)] public string SaltedValue { get; set; }
    /// <summary>
    /// This is an interface-typed view of tag 8. The setter keeps only PermissionComm items and
    /// drops other IPermission implementations; assigning null makes the list null, not empty.
    /// </summary>
    public IEnumerable<IPermission> UserPermissions
    {
        get => _UserPermissions;
        set => _UserPermissions = value?.OfType<PermissionComm>().ToList();
    }
    /// <summary>
    /// Starts as an empty list when the object is constructed.
    /// </summary>
    [ProtoMember(8)] public List<PermissionComm> _UserPermissions { get; set; } = new List<PermissionComm>();
}
