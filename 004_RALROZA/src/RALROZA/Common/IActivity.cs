/*
 * A usage record of user, title, start time, duration and IP address, sent in batches through
 * PutActivity.
 */
using System;

namespace RALROZA.Common
{
    public interface IActivity
    {
        int UserId { get; set; }
        Guid TitleRef { get; set; }
        DateTime StartTime { get; set; }
        int Duration { get; set; }
        string IPAddr { get; set; }
    }
}
