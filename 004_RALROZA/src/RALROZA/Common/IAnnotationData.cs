/*
 * Stored annotation: id, note text, last update, and its type referenced both by int id and by a
 * string row UID.
 */
using System;

namespace RALROZA.Common
{
    public interface IAnnotationData: IUserContentData
    {
        int Id { get; set; }
        string Note { get; set; }
        DateTime LastUpdate { get; set; }
        int AnnotationTypeId { get; set; }
        string AnnotationTypeRowUID { get; set; }
    }
}
