/*
 * Reply carrying global notes and note ranges along with status, protocol id and session. Each
 * collection is a tagged concrete list (tags 4 and 5) behind an interface-typed property that is
 * not itself serialized.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetGlobalNotesForVersionResponse : IGetGlobalNotesForVersionResponse
    {
        /// <summary>
        /// This is the only constructor, so the sender sets each property after creating the
        /// object.
        /// </summary>
        public GetGlobalNotesForVersionResponse()
        {

        }
        #region Mandatory
        [ProtoMemberAttribute(1)]
        public StatusCode Status { get; set; }
        [ProtoMemberAttribute(2)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(3)]
        public Guid SessionRef { get; set; }
        public IEnumerable<IGlobalNote> Notes
        {
            get => _Notes == null ? null : _Notes.OfType<IGlobalNote>();
            // Null becomes an empty list and any IGlobalNote that is not a GlobalNote is dropped,
            // so the getter returns null only while _Notes itself is null.
            set => _Notes = value == null ? new List<GlobalNote>() : value.OfType<GlobalNote>().ToList();
        }
        [ProtoMember(4)]
        public List<GlobalNote> _Notes { get; set; }
        public IEnumerable<IGlobalNoteRange> Ranges
        {
            get => _Ranges == null ? null : _Ranges.OfType<IGlobalNoteRange>();
            // Ranges follows the same rule, where null becomes empty and only GlobalNoteRange
            // items are kept.
            set => _Ranges = value == null ? new List<GlobalNoteRange>() : value.OfType<GlobalNoteRange>().ToList();
        }
        [ProtoMember(5)]
        public List<GlobalNoteRange> _Ranges { get; set; }
        #endregion
    }
}
