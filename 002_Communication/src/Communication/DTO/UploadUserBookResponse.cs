/*
 * Protobuf reply to a book upload, carrying the book name, title and version references and a
 * status; it has only a parameterless constructor, so each field is set one by one.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class UploadUserBookResponse : IUploadUserBookResponse
    {
        [ProtoMember(1)]
        public string BookName { get; set; }
        [ProtoMember(2)]
        public Guid TitleRef { get; set; }
        [ProtoMember(3)]
        public Guid VersionRef { get; set; }
        [ProtoMember(4)]
        public StatusCode Status { get; set; }
        [ProtoMember(5)]
        public int ProtocolId { get; set; }
        [ProtoMember(6)]
        public Guid SessionRef { get; set; }
        public UploadUserBookResponse() { }
    }
}
