/*
 * Uploads row changes for one version as a protobuf-net message, grouped into new, modified and
 * deleted rows. Callers use the interface-typed properties, whose setters copy the rows into
 * concrete List<UCTableRows> backing properties. Only those backing lists carry ProtoMember
 * numbers, so they alone are serialized, and the getters return them.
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
public class PutUc : IPutUCUpload
{
    public PutUc() { }

    /// <summary>
    /// Routes the three row sequences through the filtering setters below rather than storing them
    /// directly.
    /// </summary>
    public PutUc(int protocolId, Guid versionRef, Guid sessionRef, DateTime serverTimeStamp, IEnumerable<IUCTableRows> newRows, IEnumerable<IUCTableRows> modifiedRows, IEnumerable<IUCTableRows> deletedRows)
    {
        ProtocolId = protocolId;
        VersionRef = versionRef;
        SessionRef = sessionRef;
        ServerTimeStamp = serverTimeStamp;
        NewRows = newRows;
        ModifiedRows = modifiedRows;
        DeletedRows = deletedRows;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public Guid VersionRef { get; set; }
    [ProtoMember(4)] public DateTime ServerTimeStamp { get; set; }
    public IEnumerable<IUCTableRows> NewRows
    {
        get => _NewRows;
        // OfType keeps only UCTableRows instances; given three rows where one is another
        // IUCTableRows implementation, two are stored. A null value stores null instead of an
        // empty list.
        set => _NewRows = value?.OfType<UCTableRows>().ToList();
    }
    /// <summary>
    /// Starts empty, so a fresh instance, or one read from a message with no rows here, returns an
    /// empty list rather than null.
    /// </summary>
    [ProtoMember(5)] public List<UCTableRows> _NewRows { get; set; } = new List<UCTableRows>();
    public IEnumerable<IUCTableRows> ModifiedRows
    {
        get => _ModifiedRows;
        set => _ModifiedRows = value?.OfType<UCTableRows>().ToList();
    }
    [ProtoMember(6)] public List<UCTableRows> _ModifiedRows { get; set; } = new List<UCTableRows>();
    public IEnumerable<IUCTableRows> DeletedRows
    {
        get => _DeletedRows;
        set => _DeletedRows = value?.OfType<UCTableRows>().ToList();
    }
    [ProtoMember(7)] public List<UCTableRows> _DeletedRows { get; set; } = new List<UCTableRows>();
}
