/*
 * Describes an announcement: a numeric id and a GUID, title and content, creation and modification
 * times, comment and score-display switches, a publisher id, visibility flags and a publish-by
 * time.
 */
using System;

namespace Common.Announcement
{
    public interface IAnnouncement
    {
        long TableId { get; set; }
        Guid TableGuid { get; set; }
        string Title { get; set; }
        string Content { get; set; }
        DateTime CreationDate { get; set; }
        DateTime LastModificationDate { get; set; }
        bool AllowComments { get; set; }
        bool AllowScoreDisplay { get; set; }
        long PublisherId { get; set; }
        bool IsPublic { get; set; }
        DateTime PublishBy { get; set; }
        bool IsNew { get; set; }
    }
}
