/*
 * Protobuf response to a global note upload with status, protocol id and session reference. It has
 * only a parameterless constructor, so it is filled by property assignment.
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
    public class PutGlobalNoteResponse : IPutGlobalNoteResponse
    {
        public PutGlobalNoteResponse() : base() { }

        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public int ProtocolId { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
    }
}
