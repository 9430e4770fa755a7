using System;

using SQLite;

using Interfaces.Model.Community;
using RALROZA.Model.Interfaces.Community;

namespace RALROZA.Model
{
    /// <summary>
    /// A form submission's text as term ids (stored packed in MValue), the form it was made
    /// against and where in the book it is anchored.
    /// </summary>
    public class MetaSubmission : IMetaSubmission, ISubmissionToDoc
    {
        [PrimaryKey]
        public int SubmissionId { get; set; }

        [Indexed]
        public int DocumentId { get; set; }

        public int AnchorTerm { get; set; }

        [Indexed]
        public int UserFormDefinitionId { get; set; }

        public string MValue { get; set; }

        [Ignore]
        public int[] Content { get; set; } = new int[0];

        public void Encode()
        {
            MValue = Convert.ToBase64String(PackedInts.Pack(Content));
        }

        public void Decode()
        {
            Content = PackedInts.Unpack(MValue == null ? null : Convert.FromBase64String(MValue));
        }
    }
}
