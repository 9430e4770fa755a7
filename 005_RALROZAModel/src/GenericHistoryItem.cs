/*
 * A history entry that points at some object by ObjectId and tags it with a HistoryType, holding
 * its creation time and several free-text fields; it is a SQLite row with an auto-increment Id and
 * also a protobuf message.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System;

namespace RALROZA.Model
{
    [ProtoContract]
    public class GenericHistoryItem : IGenericHistoryItem
    {
        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2)]
        public int ObjectId { get; set; }

        /// <summary>
        /// Protobuf sends the enum as its numeric value, so reordering HistoryType members changes
        /// what stored data means.
        /// </summary>
        [ProtoMember(3)]
        public HistoryType Type { get; set; }

        [ProtoMember(4)]
        public DateTime CreationDate { get; set; }

        [ProtoMember(5)]
        public string SupplementaryText { get; set; }

        [ProtoMember(6)]
        public string SecondaryText { get; set; }

        [ProtoMember(7)]
        public string RawData { get; set; }

        [ProtoMember(8)]
        public string Outspots { get; set; }

        [ProtoMember(9)]
        public string Selector { get; set; }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
