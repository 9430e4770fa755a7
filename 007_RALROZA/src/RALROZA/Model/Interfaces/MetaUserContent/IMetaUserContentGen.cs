/*
 * Declares writes to the user content index: storing an annotation's term content and linking a
 * term to a set of annotation ids.
 */
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.MetaUserContent
{
    public interface IMetaUserContentGen
    {
        void AddMetaAnnotation(int annotationId, int[] contentList);
        void AddTermToAnnotation(int termId, HashSet<int> annotations);
    }
}
