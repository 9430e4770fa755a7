using System;
using System.Collections.Generic;
using ProtoBuf;
using RALROZA.Common;

namespace RALROZA.Model;

/// <summary>
/// One row id with the UIDs that belong to it in each table, keyed by table.
/// </summary>
[ProtoContract]
public class CorrelatedIds : ICorrelatedIds
{
    [ProtoMember(1)] public int Id { get; set; }
    [ProtoMember(2)] public Dictionary<TableRef, byte[]> Uids { get; set; } = new Dictionary<TableRef, byte[]>();

    public byte[] this[TableRef tableReference]
    {
        get => Uids.TryGetValue(tableReference, out byte[] uid) ? uid : null;
        set => Uids[tableReference] = value;
    }

    public void Dispose()
    {
        Uids.Clear();
    }
}
