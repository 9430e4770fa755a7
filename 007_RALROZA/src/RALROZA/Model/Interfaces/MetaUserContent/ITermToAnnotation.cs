/*
 * Describes a term, by id and text value, with the set of annotation ids linked to it.
 */
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.MetaUserContent
{
    public interface ITermToAnnotation
    {
        int TermId { get; set; }
        string Value { get; set; }
        HashSet<int> AnnotationIds { get; set; }
    }
}
