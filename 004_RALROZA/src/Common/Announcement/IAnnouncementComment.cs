/*
 * Describes a comment on an announcement, with the commenter's id, name and email, the comment
 * text, creation and modification times, and a short CommentState code.
 */
using System;

namespace Common.Announcement
{
    public interface IAnnouncementComment
    {
        long TableId { get; set; }
        long UserId { get; set; }
        string UserName { get; set; }
        string UserEmail { get; set; }
        long AnnouncementId { get; set; }
        string Content { get; set; }
        DateTime CreationDate { get; set; }
        DateTime LastModificationDate { get; set; }
        short CommentState { get; set; }

    }
}
