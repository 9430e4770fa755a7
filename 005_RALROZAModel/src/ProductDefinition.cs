using RALROZA.Common.Product;
using ProtoBuf;
using SQLite;
using System;

namespace RALROZA.Model;

/// <summary>
/// Every property is marked PrimaryKey, so SQLite sees a key over all columns; changing any field
/// makes the row a different key.
/// </summary>
[ProtoContract]
public class ProductDefinition : IProductDefinition
{
    /// <summary>
    /// Protobuf field numbers here are independent of the key attributes and must stay fixed for
    /// exchanged data.
    /// </summary>
    [PrimaryKey]
    [ProtoMember(1), Preserve]
    public long TableId { get; set; }
    [PrimaryKey]
    [ProtoMember(2), Preserve]
    public string Name { get; set; }
    [PrimaryKey]
    [ProtoMember(3), Preserve]
    public DateTime StartDate { get; set; }
    [PrimaryKey]
    [ProtoMember(4), Preserve]
    public DateTime EndDate { get; set; }
    /// <summary>
    /// Duration count whose unit is given by OfflineAccessDurationType.
    /// </summary>
    [PrimaryKey]
    [ProtoMember(5), Preserve]
    public int OfflineAccessDuration { get; set; }
    [PrimaryKey]
    [ProtoMember(6), Preserve]
    public short OfflineAccessDurationType { get; set; }
    [PrimaryKey]
    [ProtoMember(7), Preserve]
    public int OfflineLoginsNumber { get; set; }
    [PrimaryKey]
    [ProtoMember(8), Preserve]
    public string ProductCode { get; set; }
    [PrimaryKey]
    [ProtoMember(9), Preserve]
    public string MasterCode { get; set; }
    [PrimaryKey]
    [ProtoMember(10), Preserve]
    public short ContentPermissions { get; set; }
    [PrimaryKey]
    [ProtoMember(11), Preserve]
    public bool AccessAfterExpiration { get; set; }
    [PrimaryKey]
    [ProtoMember(12), Preserve]
    public long PublisherId { get; set; }
    [PrimaryKey]
    [ProtoMember(13), Preserve]
    public string Description { get; set; }
    /// <summary>
    /// Thumbnail bytes are part of the key and of every message carrying this product.
    /// </summary>
    [PrimaryKey]
    [ProtoMember(14), Preserve]
    public byte[] Thumbnail { get; set; }
    [PrimaryKey]
    [ProtoMember(15), Preserve]
    public bool AvailableForSale { get; set; }
    [PrimaryKey]
    [ProtoMember(16), Preserve]
    public bool IsFreeProduct { get; set; }
    [PrimaryKey]
    [ProtoMember(17), Preserve]
    public Guid TableGuid { get; set; }
}
