/*
 * A user's short-valued rating of one announcement.
 */
namespace Common.Announcement
{
    public interface IRating
    {
        long UserId { get; set; }
        long AnnouncementId { get; set; }
        short Value { get; set; }
    }
}
