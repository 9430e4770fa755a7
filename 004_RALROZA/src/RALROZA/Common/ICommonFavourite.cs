/*
 * Favourite model: an int-value pair tied to a document id, with a Guid, a folder name, a last
 * update time, and a vertical offset with a document height.
 */
using System;

namespace RALROZA.Common
{
    public interface ICommonFavourite : IIntValuePair, IModel
    {
        int DocumentId { get; set; }
        DateTime LastUpdate { get; set; }
        int YDocHeight { get; set; }
        int YOffset { get; set; }
        Guid Guid { get; set; }
        string Folder { get; set; }
    }
}
