/*
 * Carries an annotation for transfer as raw byte arrays, one for the annotation and one per range;
 * Ranges starts empty rather than null.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System.Collections.Generic;
using RALROZA.Model.Interfaces.UserContent;

namespace RALROZA.Model
{
    [ProtoContract]
    public class AnnotationTransport : IAnnotationTransport
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public byte[] Annotation { get; set; }

        [ProtoMember(3)]
        public List<byte[]> Ranges { get; set; } = new List<byte[]>();

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
