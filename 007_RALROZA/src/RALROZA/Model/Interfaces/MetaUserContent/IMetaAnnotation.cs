/*
 * Describes an annotation's indexed form: its id, a string value, an int array of content, and the
 * terms linked to it.
 */
using RALROZA.Model.Interfaces.Content;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.MetaUserContent
{
    public interface IMetaAnnotation
    {
        int AnnotationId { get; set; }
        string MValue { get; set; }
        int[] Content { get; set; }
        IEnumerable<ITerm> Terms { get; set; }
    }
}
