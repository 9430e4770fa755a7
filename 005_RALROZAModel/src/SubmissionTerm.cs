using SQLite;

using Interfaces.Model.Community;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Model
{
    /// <summary>
    /// One occurrence of a term in a submission's text; as a term-to-doc row the submission
    /// stands in place of the header.
    /// </summary>
    public class SubmissionTerm : ISubmissionTerm, ITermToDoc
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Indexed]
        public int SubmissionId { get; set; }

        [Indexed]
        public int TermId { get; set; }

        public int Position { get; set; }

        [Ignore]
        public int HeadId
        {
            get { return SubmissionId; }
            set { SubmissionId = value; }
        }

        public void Dispose()
        {
        }
    }
}
