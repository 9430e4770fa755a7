/*
 * A text tag a user attached to an announcement, with an Active flag.
 */
namespace Common.Announcement
{
    public interface ITag
    {
        long TableId { get; set; }
        long UserId { get; set; }
        long AnnouncementId { get; set; }
        string Value { get; set; }
        bool Active { get; set; }
    }
}
