/*
 * Protobuf message for a note tied to a VersionId, with its author, type, visibility, approval
 * details and timestamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace RALROZA.Model;

[ProtoContract]
public class GlobalNote : IGlobalNote
{
    [ProtoMember(1)] public long TableId { get; set; }
    [ProtoMember(2)] public Guid TableGuid { get; set; }
    [ProtoMember(3)] public long UserId { get; set; }
    [ProtoMember(4)] public long VersionId { get; set; }
    [ProtoMember(5)] public short Type { get; set; }
    [ProtoMember(6)] public string Name { get; set; }
    [ProtoMember(7)] public string Note { get; set; }
    [ProtoMember(8)] public string Breadcrumb { get; set; }
    [ProtoMember(9)] public DateTime LastModified { get; set; }
    [ProtoMember(10)] public DateTime CreationDate { get; set; }
    [ProtoMember(11)] public bool IsVisible { get; set; }
    [ProtoMember(12)] public short State { get; set; }
    /// <summary>
    /// Nullable, so a note with no approval or later edit data carries no value in these three.
    /// </summary>
    [ProtoMember(13)] public long? ApproverUserId { get; set; }
    [ProtoMember(14)] public long? LastModificationUserId { get; set; }
    [ProtoMember(15)] public DateTime? ApprovalDate { get; set; }

    /// <summary>
    /// Casts State without checking, so a number outside GlobalNoteState gives an unnamed enum
    /// value rather than an error.
    /// </summary>
    public GlobalNoteState FriendlyNoteState => (GlobalNoteState)State;
}
