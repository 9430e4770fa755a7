/*
 * One subscribed title as a protobuf message. It holds product codes, the title's Guid and name,
 * splash images, a date window, usage and offline-access limits, and the title's versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using Common.Announcement;
using Common.StoreFront;
using Common.Utility;

namespace RALROZA.Model;

[ProtoContract]
public class SubscribedInfo : ISubscribedInfo
{
    [ProtoMember(1)] public string ProductName { get; set; }
    [ProtoMember(2)] public string MasterCode { get; set; }
    [ProtoMember(3)] public string ProductCode { get; set; }
    [ProtoMember(4)] public bool Recurring { get; set; }
    [ProtoMember(5)] public Guid TitleRef { get; set; }
    [ProtoMember(6)] public byte[] SplashpagePortrait { get; set; }
    [ProtoMember(7)] public byte[] SplashpageLandscape { get; set; }
    [ProtoMember(8)] public DateTime StartDate { get; set; }
    [ProtoMember(9)] public DateTime EndDate { get; set; }
    [ProtoMember(10)] public Int32 NumberOfUses { get; set; }
    [ProtoMember(11)] public Int32 OfflineAccessDuration { get; set; }
    [ProtoMember(12)] public Int16 DurationType { get; set; }
    [ProtoMember(13)] public Int32 OfflineLogins { get; set; }
    [ProtoMember(14)] public Int16 ContentPermissions { get; set; }
    [ProtoMember(15)] public bool AccessAfterExpiration { get; set; }
    [ProtoMember(16)] public bool IsConditionallyLicensed { get; set; }
    /// <summary>
    /// The setter keeps only elements that are VersionInfo and drops any other IVersionInfo
    /// implementation without error. Null stores null, so the getter then returns null.
    /// </summary>
    public IEnumerable<IVersionInfo> Versions
    {
        get => _Versions;
        set => _Versions = value?.OfType<VersionInfo>().ToList();
    }
    /// <summary>
    /// Protobuf serializes this concrete list, not the interface-typed Versions. A new object
    /// starts with it empty.
    /// </summary>
    [ProtoMember(17)] public List<VersionInfo> _Versions { get; set; } = new List<VersionInfo>();
    [ProtoMember(18)] public string TitleName { get; set; }
}
