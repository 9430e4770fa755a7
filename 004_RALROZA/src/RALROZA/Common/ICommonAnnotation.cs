/*
 * Annotation model identified by an int Id and a Guid, owned by a UserId, with note text and a
 * last update time; its type is referenced both by AnnotationTypeId and by AnnotationTypeGuid.
 */
using System;

namespace RALROZA.Common
{
    public interface ICommonAnnotation : IModel
    {
        int Id { get; set; }
        int UserId { get; set; }
        string Note { get; set; }
        DateTime LastUpdate { get; set; }
        Guid Guid { get; set; }
        int AnnotationTypeId { get; set; }
        Guid AnnotationTypeGuid { get; set; }
    }
}
