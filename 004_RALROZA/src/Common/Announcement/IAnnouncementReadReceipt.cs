/*
 * Records which user read which announcement, and when.
 */
using System;

namespace Common.Announcement
{
    public interface IAnnouncementReadReceipt
    {
        long UserId { get; set; }
        long AnnouncementId { get; set; }
        DateTime ReadDate { get; set; }
    }
}
