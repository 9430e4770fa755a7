/*
 * Requests specific rows of a version by id, scoped by a TableRef. RowIds is an IEnumerable<int>
 * view over the serialized _RowIds list.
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
public class RequRows : IRequestRows
{
    public RequRows() { }

    /// <summary>
    /// Takes versionRef before sessionRef, the reverse of their wire order.
    /// </summary>
    public RequRows(int protocolId, Guid versionRef, Guid sessionRef, IEnumerable<int> rowIds, TableRef tableIds)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
        RowIds = rowIds;
        TableIds = tableIds;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
    public IEnumerable<int> RowIds
    {
        get => _RowIds;
        // ToList copies the ids, so later changes to the caller's sequence do not alter the
        // request; null stores null.
        set => _RowIds = value?.ToList();
    }
    /// <summary>
    /// Starts empty, so a request built without ids sends no ids and reads back as an empty list.
    /// </summary>
    [ProtoMember(4)] public List<int> _RowIds { get; set; } = new List<int>();
    [ProtoMember(5)] public TableRef TableIds { get; set; }
}
