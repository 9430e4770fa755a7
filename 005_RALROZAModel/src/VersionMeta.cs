/*
 * A book version's descriptive metadata for protobuf. It holds cover and background images as
 * bytes, an optional date, and text fields for title, creator, publisher, description, language,
 * rights and similar.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System;

namespace RALROZA.Model
{
    [ProtoContract]
    public class VersionMeta : IVersionMeta
    {
        /// <summary>
        /// The images are raw bytes, and no image format is recorded with them.
        /// </summary>
        [ProtoMember(1)]
        public byte[] CoverImage { get; set; }
        [ProtoMember(2)]
        public byte[] BackgroundImage { get; set; }
        [ProtoMember(3)]
        public string Title { get; set; }
        [ProtoMember(4)]
        public string Creator { get; set; }
        [ProtoMember(5)]
        public string Publisher { get; set; }
        /// <summary>
        /// Date is nullable so a missing date stays null rather than DateTime.MinValue.
        /// </summary>
        [ProtoMember(6)]
        public DateTime? Date { get; set; }
        [ProtoMember(7)]
        public string Description { get; set; }
        [ProtoMember(8)]
        public string Language { get; set; }
        [ProtoMember(9)]
        public string Extent { get; set; }
        [ProtoMember(10)]
        public string Identifier { get; set; }
        [ProtoMember(11)]
        public string Subject { get; set; }
        [ProtoMember(12)]
        public string Type { get; set; }
        [ProtoMember(13)]
        public string Coverage { get; set; }
        [ProtoMember(14)]
        public string Contributor { get; set; }
        [ProtoMember(15)]
        public string Rights { get; set; }
        [ProtoMember(16)]
        public string Source { get; set; }
        [ProtoMember(17)]
        public string Format { get; set; }
        [ProtoMember(18)]
        public string URL { get; set; }

        /// <summary>
        /// Appends nothing, so the string builder is left unchanged.
        /// </summary>
        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
