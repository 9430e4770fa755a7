/*
 * Records one permission grant: which user received it, who granted it, an optional publisher and
 * subscription scope, creation and optional expiry dates, and a set of independent boolean
 * management rights. protobuf-net serializes it by tag and SQLite stores it with TableId as key;
 * the type itself checks no rights and no expiry.
 */
using Common.Communication;
using ProtoBuf;
using SQLite;
using System;

namespace RALROZA.Model;

[ProtoContract]
public class PermissionComm : IPermission
{
    [ProtoMember(1)]
    [PrimaryKey]
    public long TableId { get; set; }
    [ProtoMember(2), Preserve]
    public long UserId { get; set; }
    [ProtoMember(3), Preserve]
    public long GrantedByUserId { get; set; }
    /// <summary>
    /// Nullable members stay null when unset, and protobuf-net writes no field for a null value.
    /// </summary>
    [ProtoMember(4), Preserve]
    public long? PublisherId { get; set; }
    [ProtoMember(5), Preserve]
    public long? SubscriptionId { get; set; }
    [ProtoMember(6), Preserve]
    public DateTime CreatedDate { get; set; }
    [ProtoMember(7), Preserve]
    public DateTime? ExpirationDate { get; set; }
    [ProtoMember(8), Preserve]
    public bool ManageSystem { get; set; }
    [ProtoMember(9), Preserve]
    public bool ManagePublishers { get; set; }
    [ProtoMember(10), Preserve]
    public bool ManageProducts { get; set; }
    [ProtoMember(11), Preserve]
    public bool ManageTitles { get; set; }
    [ProtoMember(12), Preserve]
    public bool ManageSubscription { get; set; }
    [ProtoMember(13), Preserve]
    public bool ManageAccounts { get; set; }
    [ProtoMember(14), Preserve]
    public bool ManageBulletins { get; set; }
    [ProtoMember(15), Preserve]
    public bool ManageFeedback { get; set; }
    [ProtoMember(16), Preserve]
    public bool ManageTips { get; set; }
    [ProtoMember(17), Preserve]
    public bool ManageOfflinePackages { get; set; }
    [ProtoMember(18), Preserve]
    public bool ManageReporting { get; set; }
    [ProtoMember(19), Preserve]
    public bool ManageContentReview { get; set; }

    /// <summary>
    /// PublisherRef sits beside the numeric PublisherId; nothing here keeps the two consistent.
    /// </summary>
    [ProtoMember(20), Preserve]
    public Guid PublisherRef { get; set; }
    [ProtoMember(21), Preserve]
    public bool ManageAnnouncements { get; set; }
    [ProtoMember(22), Preserve]
    public bool ManageStoreFront { get; set; }
}
