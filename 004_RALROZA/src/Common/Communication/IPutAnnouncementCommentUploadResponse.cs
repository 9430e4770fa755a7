/*
 * Comment upload result: status, session, protocol id, a long Notification value and an
 * IAnnouncementComment from Common.Announcement.
 */
using Common.Announcement;
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPutAnnouncementCommentUploadResponse
    {
        StatusCode Status { get; set; }

        Guid SessionRef { get; set; }

        int ProtocolId { get; set; }

        long Notification { get; set; }

        public IAnnouncementComment Comment { get; set; }
    }
}
