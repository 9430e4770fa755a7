/*
 * Describes one displayed piece of content: its text, the spine and head ids it belongs to, and
 * first and last flags. It also carries the favourites, annotations and global notes attached to
 * it.
 */
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Content
{
    public interface IContentSegment
    {
        string Content { get; set; }
        int SpineId { get; set; }
        int HeadId { get; set; }
        bool IsFirst { get; set; }
        bool IsLast { get; set; }
        IEnumerable<IContentFavourite> Favourites { get; set; }
        IEnumerable<IContentNote> Annotations { get; set; }
        IEnumerable<IContentGlobalNote> GlobalNotes { get; set; }
    }
}
