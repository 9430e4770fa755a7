/*
 * Describes a file attached to an announcement and linked by AnnouncementId, holding its raw
 * bytes, extension and name alongside ids and timestamps.
 */
using System;

namespace Common.Announcement
{
    public interface IAnnouncementAttachment
    {
        long TableId { get; set; }
        System.Guid TableGuid { get; set; }
        long AnnouncementId { get; set; }
        string AttachmentExtension { get; set; }
        byte[] AttachmentData { get; set; }
        DateTime CreationDate { get; set; }
        DateTime LastModificationDate { get; set; }
        string Name { get; set; }
    }
}
