using RALROZA.Common;

namespace Common.Communication
{
    /// <summary>
    /// Reply to an announcement rating, echoing the request's protocol and session.
    /// </summary>
    public interface IPutAnnouncementRatingResponse
    {
        StatusCode Status { get; set; }

        Guid SessionRef { get; set; }

        int ProtocolId { get; set; }

        long Notification { get; set; }
    }
}
