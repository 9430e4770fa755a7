/*
 * A store product offer as a protobuf message. It holds the codes, name, marketplace, unit and
 * list prices, a date window with a day count, a description and a thumbnail.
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
public class ProductInfo : IProductInfo
{
    [ProtoMember(1)] public string ProductCode { get; set; }
    [ProtoMember(2)] public string MasterCode { get; set; }
    [ProtoMember(3)] public string ProductName { get; set; }
    [ProtoMember(4)] public string ChargingPlanCode { get; set; }
    [ProtoMember(5)] public Marketplace Marketplace { get; set; }
    [ProtoMember(6)] public decimal UnitPrice { get; set; }
    [ProtoMember(7)] public decimal ListPrice { get; set; }
    [ProtoMember(8)] public DateTime StartDate { get; set; }
    [ProtoMember(9)] public DateTime EndDate { get; set; }
    [ProtoMember(10)] public int NumberOfDays { get; set; }
    [ProtoMember(11)] public string ProductDescription { get; set; }
    /// <summary>
    /// The setter copies the sequence into a new list, so later changes to the caller's sequence
    /// don't show here. Null stores null, and the getter then returns null.
    /// </summary>
    public IEnumerable<string> ProductCodes
    {
        get => _ProductCodes;
        set => _ProductCodes = value?.ToList();
    }
    /// <summary>
    /// Protobuf serializes this concrete list, not the interface-typed ProductCodes. A new object
    /// starts with it empty.
    /// </summary>
    [ProtoMember(12)] public List<string> _ProductCodes { get; set; } = new List<string>();
    [ProtoMember(13)] public byte[] ImageThumbnail { get; set; }
}
