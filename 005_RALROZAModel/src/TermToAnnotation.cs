using System.Collections.Generic;

using SQLite;

using RALROZA.Model.Interfaces.MetaUserContent;

namespace RALROZA.Model
{
    /// <summary>
    /// One term of the notes' text and every annotation whose note contains it (stored packed).
    /// </summary>
    public class TermToAnnotation : ITermToAnnotation
    {
        [PrimaryKey]
        public int TermId { get; set; }

        [Indexed]
        public string Value { get; set; }

        public byte[] AnnotationIdsValue
        {
            get { return PackedInts.Pack(AnnotationIds); }
            set { AnnotationIds = new HashSet<int>(PackedInts.Unpack(value)); }
        }

        [Ignore]
        public HashSet<int> AnnotationIds { get; set; } = new HashSet<int>();
    }
}
