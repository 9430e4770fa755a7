/*
 * Returns the requested rows with a status, the echoed identifiers and TableRef, and an
 * ExpectedChecksum string. Rows reads and writes the serialized _Rows list.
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
public class RequRowsR : IRequestRowsResponse
{
    public RequRowsR() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    [ProtoMember(4)] public Guid VersionRef { get; set; }
    public IEnumerable<ICorrelatedIds> Rows
    {
        get => _Rows;
        // Keeps only CorrelatedIds items, copied into a new list; null stores null.
        set => _Rows = value?.OfType<CorrelatedIds>().ToList();
    }
    /// <summary>
    /// Starts empty, so a reply without rows still returns a list.
    /// </summary>
    [ProtoMember(5)] public List<CorrelatedIds> _Rows { get; set; } = new List<CorrelatedIds>();
    [ProtoMember(6)] public TableRef TableIds { get; set; }
    [ProtoMember(7)] public string ExpectedChecksum { get; set; }
}
