using Common.Announcement;
using Interfaces.Model.Announcement;
using System.Collections.Generic;

namespace Model.Announcement
{
    /// <summary>
    /// An announcement with its tags, score and counts, as the configuration reads them back.
    /// </summary>
    public class AnnouncementViewModel : IAnnouncementViewModel
    {
        public IAnnouncement Announcement { get; set; }
        public int Score { get; set; }
        public IEnumerable<ITag> Tags { get; set; }
        public int NumberOfComments { get; set; }
        public int NumberOfAttachments { get; set; }
    }
}
