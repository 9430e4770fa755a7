/*
 * Protobuf request naming a version to process within a session, tagged with the protocol id.
 */
using RALROZA.Common;
using Common.Communication;
using ProtoBuf;
using System;
using System.IO.Compression;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PostProcessBook : IPostProcessBook
    {
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid VersionRef { get; set; }
        Guid IPostProcessBook.VersionRef => VersionRef;
        public PostProcessBook() { }
        /// <summary>
        /// The argument order (protocolId, versionRef, sessionRef) differs from the field
        /// numbering, so callers must pass VersionRef before SessionRef.
        /// </summary>
        public PostProcessBook(int protocolId, Guid versionRef, Guid sessionRef)
        {
            this.ProtocolId = protocolId;
            VersionRef = versionRef;
            SessionRef = sessionRef;
        }
    }
}
