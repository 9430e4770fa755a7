/*
 * Protobuf message holding only a protocol id and a session reference, built directly or by
 * copying both values from an IRequestTitles request.
 */
using System;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class RequWritableInfo : ITerminalRequest, IRequestWritableInfo, IRequestPattern
    {
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }

        public RequWritableInfo() { }

        /// <summary>
        /// Copies just the two shared fields; titlesRequest is read without a null check, so it
        /// must not be null.
        /// </summary>
        public RequWritableInfo(IRequestTitles titlesRequest)
        {
            this.ProtocolId = titlesRequest.ProtocolId;
            this.SessionRef = titlesRequest.SessionRef;
        }

        public RequWritableInfo(int protocolId, Guid sessionRef)
        {
            this.ProtocolId = protocolId;
            SessionRef = sessionRef;
        }
    }
}
