/*
 * Describes a paid subscription's quotas as counts, with a friendly name and an owning UserRef,
 * serialized by protobuf-net and stored by SQLite.
 */
using ProtoBuf;
using SQLite;
using System;

namespace RALROZA.Model;

[ProtoContract]
public class PaidSubscriptionDefinition : RALROZA.Common.IPaidSubscriptionDefinition
{
    /// <summary>
    /// With AutoIncrement, SQLite assigns TableId when the row is inserted, independently of
    /// TableGuid.
    /// </summary>
    [ProtoMember(1), Preserve]
    [PrimaryKey, AutoIncrement]
    public long TableId { get; set; }
    [ProtoMember(2), Preserve]
    public Guid TableGuid { get; set; }
    [ProtoMember(3), Preserve]
    public int CountOfTitles { get; set; }
    [ProtoMember(4), Preserve]
    public int CountOfProfessorQueries { get; set; }
    [ProtoMember(5), Preserve]
    public int NumberOfCitations { get; set; }
    [ProtoMember(6), Preserve]
    public string FriendlyName { get; set; }
    [ProtoMember(7), Preserve]
    public Guid UserRef { get; set; }
}
