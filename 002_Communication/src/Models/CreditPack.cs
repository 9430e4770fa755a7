/*
 * Protobuf record pairing an Id and a Coins count with a long Price and a CurrencyCode string.
 * Tags 1 to 4 fix its wire layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using Common.StoreFront;

namespace Models;

[ProtoContract]
public class CreditPack : ICreditPack
{
    [ProtoMember(1)] public string Id { get; set; }
    [ProtoMember(2)] public int Coins { get; set; }
    [ProtoMember(3)] public long Price { get; set; }
    [ProtoMember(4)] public string CurrencyCode { get; set; }
}
