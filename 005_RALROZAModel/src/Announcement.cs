/*
 * Protobuf message for an announcement, with its timestamps, publishing flags and publisher id;
 * members 1 to 12 make up the wire contract. PublisherRef has no ProtoMember, so serialization
 * drops it and it has to be set locally after a message is read.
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
public class Announcement : IAnnouncement
{
    [ProtoMember(1)] public long TableId { get; set; }
    [ProtoMember(2)] public Guid TableGuid { get; set; }
    [ProtoMember(3)] public string Title { get; set; }
    [ProtoMember(4)] public string Content { get; set; }
    [ProtoMember(5)] public DateTime CreationDate { get; set; }
    [ProtoMember(6)] public DateTime LastModificationDate { get; set; }
    [ProtoMember(7)] public bool AllowComments { get; set; }
    [ProtoMember(8)] public bool AllowScoreDisplay { get; set; }
    /// <summary>
    /// A long id, separate from the Guid PublisherRef below.
    /// </summary>
    [ProtoMember(9)] public long PublisherId { get; set; }
    [ProtoMember(10)] public bool IsPublic { get; set; }
    [ProtoMember(11)] public DateTime PublishBy { get; set; }
    [ProtoMember(12)] public bool IsNew { get; set; }
    /// <summary>Not on the wire: the publisher whose sync stored the announcement here.</summary>
    public Guid PublisherRef { get; set; }
}
