/*
 * User-owned annotation type: an int-value pair with a Guid, a color string and a last update
 * time.
 */
using System;

namespace RALROZA.Common
{
    public interface ICommonAnnotationType : IIntValuePair, IModel
    {
        int UserId { get; set; }
        Guid Guid { get; set; }
        string Color { get; set; }
        DateTime LastUpdate { get; set; }
    }
}
