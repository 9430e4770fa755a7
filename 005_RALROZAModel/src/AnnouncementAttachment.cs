/*
 * Protobuf message for a file attached to an announcement, carrying its name, extension and
 * timestamps.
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
public class AnnouncementAttachment : IAnnouncementAttachment
{
    [ProtoMember(1)] public long TableId { get; set; }
    [ProtoMember(2)] public System.Guid TableGuid { get; set; }
    [ProtoMember(3)] public long AnnouncementId { get; set; }
    [ProtoMember(4)] public string AttachmentExtension { get; set; }
    /// <summary>
    /// The whole file travels inline in this array, so message size grows with the file.
    /// </summary>
    [ProtoMember(5)] public byte[] AttachmentData { get; set; }
    [ProtoMember(6)] public DateTime CreationDate { get; set; }
    [ProtoMember(7)] public DateTime LastModificationDate { get; set; }
    [ProtoMember(8)] public string Name { get; set; }
}
