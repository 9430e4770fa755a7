/*
 * Protobuf reply to the UC download request, with status, echoed identifiers, a server timestamp,
 * three row lists and a Notification value. Only the ProtoMember-tagged List properties travel on
 * the wire. NewRows, ModifiedRows and DeletedRows are untagged interface views over those lists.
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
public class RequUcR : IRequestUCDownloadResponse
{
    public RequUcR() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    [ProtoMember(4)] public Guid VersionRef { get; set; }
    [ProtoMember(5)] public DateTime ServerTimestamp { get; set; }
    public IEnumerable<IUCTableRows> NewRows
    {
        get => NewTransportRows;
        // Keeps only items that are UCTableRows and copies them into a new list, so other
        // IUCTableRows implementations are silently dropped. Assigning null stores null, not an
        // empty list.
        set => NewTransportRows = value?.OfType<UCTableRows>().ToList();
    }
    [ProtoMember(6)] public List<UCTableRows> NewTransportRows { get; set; } = new List<UCTableRows>();
    public IEnumerable<IUCTableRows> ModifiedRows
    {
        get => ModifiedTransportRows;
        set => ModifiedTransportRows = value?.OfType<UCTableRows>().ToList();
    }
    [ProtoMember(7)] public List<UCTableRows> ModifiedTransportRows { get; set; } = new List<UCTableRows>();
    public IEnumerable<IUCTableRows> DeletedRows
    {
        get => DeletedTransportRows;
        set => DeletedTransportRows = value?.OfType<UCTableRows>().ToList();
    }
    [ProtoMember(8)] public List<UCTableRows> DeletedTransportRows { get; set; } = new List<UCTableRows>();
    [ProtoMember(9)] public Int64 Notification { get; set; }
}
