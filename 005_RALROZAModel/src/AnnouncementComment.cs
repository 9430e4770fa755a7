/*
 * Protobuf message for one comment on an announcement, carrying the commenter's id, name and email
 * along with the text and its timestamps.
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
public class AnnouncementComment : IAnnouncementComment
{
    [ProtoMember(1)] public long TableId { get; set; }
    [ProtoMember(2)] public long UserId { get; set; }
    [ProtoMember(3)] public string UserName { get; set; }
    [ProtoMember(4)] public string UserEmail { get; set; }
    [ProtoMember(5)] public long AnnouncementId { get; set; }
    [ProtoMember(6)] public string Content { get; set; }
    [ProtoMember(7)] public DateTime CreationDate { get; set; }
    [ProtoMember(8)] public DateTime LastModificationDate { get; set; }
    /// <summary>
    /// A raw short; nothing here maps it to an enum, unlike GlobalNote's State.
    /// </summary>
    [ProtoMember(9)] public short CommentState { get; set; }
}
