/*
 * Describes a sellable product, with validity dates, offline access limits, codes, permissions and
 * sale flags, as a protobuf-net message and a SQLite row.
 */
using RALROZA.Common.Product;
using ProtoBuf;
using SQLite;
using System;

namespace RALROZA.Model;

/// <summary>
/// TableId is the row's key.
/// </summary>
[ProtoContract]
public class ProductDefinition : IProductDefinition
{
    /// <summary>
    /// Without AutoIncrement, SQLite stores whatever TableId the caller sets, so the caller must
    /// supply a unique value before inserting.
    /// </summary>
    [PrimaryKey]
    [ProtoMember(1), Preserve]
    public long TableId { get; set; }
    [ProtoMember(2), Preserve]
    public string Name { get; set; }
    [ProtoMember(3), Preserve]
    public DateTime StartDate { get; set; }
    [ProtoMember(4), Preserve]
    public DateTime EndDate { get; set; }
    [ProtoMember(5), Preserve]
    public int OfflineAccessDuration { get; set; }
    /// <summary>
    /// The duration and its type are plain numbers here; nothing in this type converts them or
    /// checks one against the other.
    /// </summary>
    [ProtoMember(6), Preserve]
    public short OfflineAccessDurationType { get; set; }
    [ProtoMember(7), Preserve]
    public int OfflineLoginsNumber { get; set; }
    [ProtoMember(8), Preserve]
    public string ProductCode { get; set; }
    [ProtoMember(9), Preserve]
    public string MasterCode { get; set; }
    /// <summary>
    /// ContentPermissions is a raw short; nothing here interprets its value.
    /// </summary>
    [ProtoMember(10), Preserve]
    public short ContentPermissions { get; set; }
    [ProtoMember(11), Preserve]
    public bool AccessAfterExpiration { get; set; }
    [ProtoMember(12), Preserve]
    public long PublisherId { get; set; }
    [ProtoMember(13), Preserve]
    public string Description { get; set; }
    /// <summary>
    /// Thumbnail bytes are part of every message carrying this product.
    /// </summary>
    [ProtoMember(14), Preserve]
    public byte[] Thumbnail { get; set; }
    [ProtoMember(15), Preserve]
    public bool AvailableForSale { get; set; }
    [ProtoMember(16), Preserve]
    public bool IsFreeProduct { get; set; }
    [ProtoMember(17), Preserve]
    public Guid TableGuid { get; set; }
}
