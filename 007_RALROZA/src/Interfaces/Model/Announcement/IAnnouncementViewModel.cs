using System.Collections.Generic;
using Common.Announcement;



namespace Interfaces.Model.Announcement;


public interface IAnnouncementViewModel
{
    /// <summary>
    /// The tags and counts are held beside the announcement so a view can show them without another
    /// fetch.
    /// </summary>
    IAnnouncement Announcement { get; set; }            //The Announcement
    /// <summary>
    /// Score counts effective reads, so it can be lower than the raw number of opens.
    /// </summary>
    int Score { get; set; }                             //The score calculated by Cognilator. it's the effective number of times the announcement has been read
    IEnumerable<ITag> Tags { get; set; }                //The tags associated with the announcement
    int NumberOfComments { get; set; }                  //The number of posted comments on this announcement
    int NumberOfAttachments { get; set; }               //The number of Access files attached to the announcement
}
