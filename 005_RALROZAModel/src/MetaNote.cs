using System;

using SQLite;

using RALROZA.Model.Interfaces.MetaUserContent;

namespace RALROZA.Model
{
    /// <summary>
    /// A note's text as term ids (stored packed in MValue) and where it is anchored: the document
    /// and term position where its annotation starts.
    /// </summary>
    public class MetaNote : IMetaNote
    {
        [PrimaryKey]
        public int AnnotationId { get; set; }

        [Indexed]
        public int DocumentId { get; set; }

        public int AnchorTerm { get; set; }

        public string MValue { get; set; }

        [Ignore]
        public int[] Content { get; set; } = new int[0];

        public void Decode()
        {
            Content = PackedInts.Unpack(MValue == null ? null : Convert.FromBase64String(MValue));
        }

        public void Encode()
        {
            MValue = Convert.ToBase64String(PackedInts.Pack(Content));
        }
    }
}
