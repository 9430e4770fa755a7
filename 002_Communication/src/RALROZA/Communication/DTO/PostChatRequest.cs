/*
 * Protobuf request that wraps a ChatRequest with the protocol id and session reference. The
 * parameterless constructor lets the serializer build it before filling the numbered members.
 */
using RALROZA.Common;
using Common.Communication;
using RALROZA.Common.Professor;
using Common.Utility;
using RALROZA.Model;
using RALROZA.Model.Professor;
using ProtoBuf;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PostChatRequest : IPostChatRequest
    {
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public ChatRequest? ChatRequest { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
        /// <summary>
        /// Returns the stored ChatRequest unchanged, so interface callers get null if none was set
        /// or received.
        /// </summary>
        IChatRequest IPostChatRequest.ChatRequest => ChatRequest!;
        public PostChatRequest() { }
        public PostChatRequest(int protocolId, ChatRequest chatRequest, Guid sessionRef)
        {
            ProtocolId = protocolId;
            ChatRequest = chatRequest;
            SessionRef = sessionRef;
        }
    }
}
