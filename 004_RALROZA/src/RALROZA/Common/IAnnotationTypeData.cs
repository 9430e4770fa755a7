/*
 * Stored annotation type: an int-value pair owned by a user id, with a color string and a last
 * update time.
 */
using System;

namespace RALROZA.Common
{
    public interface IAnnotationTypeData : IIntValuePairData, IUserContentData
    {
        int UserId { get; set; }
        string Color { get; set; }
        DateTime LastUpdate { get; set; }
    }
}
