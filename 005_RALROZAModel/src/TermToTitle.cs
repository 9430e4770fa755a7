/*
 * Links a term id to a head id at a position and is set up for SQLite only, with no protobuf
 * attributes. Separate named indexes on HeadId and TermId serve lookups from either side.
 */
using System;
using RALROZA.Common;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces;
using System.Text;
namespace RALROZA.Model
{
    public class TermToTitle : ITermToTitle, ICommonTermToTitle
    {
        /// <summary>
        /// Leaves Id at its default 0; the parameterless constructor chains here with zeros for all
        /// three values.
        /// </summary>
        public TermToTitle(int headId, int termId, int position)
        {
            HeadId = headId;
            TermId = termId;
            Position = position;
        }
        public TermToTitle() : this(0, 0, 0) { }
        /// <summary>
        /// Copies Id as well, so the new object keeps the source row's key.
        /// </summary>
        public TermToTitle(ITermToTitleData iTermToTitleData)
        {
            Id = iTermToTitleData.Id;
            HeadId = iTermToTitleData.HeadId;
            TermId = iTermToTitleData.TermId;
            Position = iTermToTitleData.Position;
        }

        [Preserve, SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        [Preserve, SQLite.Indexed(Name = "TermToTitle_HeadId")]
        public int HeadId { get; set; }
        [Preserve, SQLite.Indexed(Name = "TermToTitle_TermId")]
        public int TermId { get; set; }
        [Preserve]
        public int Position { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
            throw new NotImplementedException();
        }
    }
}
