/*
 * Protobuf request that uploads a whole book file in one message: its display name, its file name
 * and its full content as a byte array, with the usual protocol id and session reference.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class UploadUserBook : IUploadUserBook, ITerminalRequest
    {
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public string BookName { get; set; }
        /// <summary>
        /// The entire file content travels in this single field, so message size grows with the
        /// book.
        /// </summary>
        [ProtoMember(4)]
        public byte[] BookBytes { get; set; }
        [ProtoMember(5)]
        public string FileName { get; set; }
        public UploadUserBook() { }

        public UploadUserBook(int protocolId, Guid sessionRef, string bookName, byte[] bookBytes, string fileName)
        {
            this.ProtocolId = protocolId;
            this.SessionRef = sessionRef;
            this.BookName = bookName;
            this.BookBytes = bookBytes;
            this.FileName = fileName;
        }
    }
}
