/*
 * Note keyed both by a numeric table id and a Guid, tied to a user and a version, with name, text,
 * breadcrumb, timestamps, visibility and nullable approval details.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IGlobalNote {
    long TableId { get; set; }
    Guid TableGuid { get; set; }

    long UserId { get; set; }
    long VersionId { get; set; }

    short Type { get; set; } // GlobalNoteType

    string Name { get; set; }
    string Note { get; set; }
    string Breadcrumb { get; set; }
    DateTime LastModified { get; set; }
    DateTime CreationDate { get; set; }

    bool IsVisible { get; set; }

    /// <summary>
    /// FriendlyNoteState has only a getter; State is the settable short kept beside it.
    /// </summary>
    GlobalNoteState FriendlyNoteState { get; }
    short State { get; set; }

    long? ApproverUserId { get; set; }
    long? LastModificationUserId { get; set; }
    DateTime? ApprovalDate { get; set; }
}
