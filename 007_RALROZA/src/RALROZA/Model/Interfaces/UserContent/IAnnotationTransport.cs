/*
 * Carries an annotation in transport form: its id, the annotation as a byte array, and each range
 * as its own byte array.
 */
using RALROZA.Common;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.UserContent
{
    public interface IAnnotationTransport : ICommonAnnotationTransport
    {
        int Id { get; set; }
        byte[] Annotation { get; set; }
        List<byte[]> Ranges { get; set; }
    }
}
