/*
 * Protobuf request that uploads global notes and their ranges for a version reference within a
 * session. The concrete GlobalNote and GlobalNoteRange lists are serialized, while Notes and
 * Ranges expose them as interfaces.
 */
using RALROZA.Common;
using Common.Communication;
using Common.Utility;
using RALROZA.Model;
using ProtoBuf;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public  class PutGlobalNote : IPutGlobalNote
    {
        public PutGlobalNote() { }
        public PutGlobalNote(int protocolId, Guid sessionRef, Guid versionRef, IEnumerable<IGlobalNote>  notes, IEnumerable<IGlobalNoteRange> ranges)
        {
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
            this.VersionRef = versionRef;
            this.Notes = notes;
            this.Ranges = ranges;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid VersionRef { get; set; }
        [ProtoMember(4)]
        public List<GlobalNote>? _Notes { get; set; } = null;
        [ProtoMember(5)]
        public List<GlobalNoteRange>? _Ranges { get; set; } = null;
        public IEnumerable<IGlobalNote>? Notes
        {
            get => _Notes?.OfType<IGlobalNote>();
            // The setter copies the sequence and keeps only GlobalNote instances: three notes
            // where one is another IGlobalNote class store two. Null stores an empty list, so the
            // getter returns null only while _Notes itself is null.
            set => _Notes = value == null ? new List<GlobalNote>() : value.ToList().OfType<GlobalNote>().ToList();
        }
        public IEnumerable<IGlobalNoteRange>? Ranges
        {
            get => _Ranges?.OfType<IGlobalNoteRange>();
            set => _Ranges = value == null ? new List<GlobalNoteRange>() : value.ToList().OfType<GlobalNoteRange>().ToList();
        }
    }
}
