/*
 * Chat request that can travel as JSON with camel-case names, as protobuf with numbered members,
 * or as a SQLite row keyed by TableId. Its explicit interface properties hand out Model, Messages
 * and Title as the Common.Professor interface types, while users of the class itself see the
 * concrete types.
 */
using System;
using System.Collections.Generic;
using RALROZA.Utility.JsonConverters;
using System.Text.Json.Serialization;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model.Professor;
#nullable enable

namespace RALROZA.Model
{
    [ProtoContract]
    public class SocketChatRequest : global::Common.Professor.ISocketChatRequest
    {
        /// <summary>
        /// TableId is left for SQLite's autoincrement to assign and is carried in neither JSON nor
        /// protobuf.
        /// </summary>
        [JsonIgnore]
        [SQLite.PrimaryKey]
        [SQLite.AutoIncrement]
        public Int64 TableId { get; set; }

        [JsonIgnore]
        [Preserve, ProtoMember(1)]
        public Guid TableGuid { get; set; }

        /// <summary>
        /// The converter carries the Guid as a JSON string under "id".
        /// </summary>
        [JsonPropertyName("id"), JsonConverter(typeof(GuidToStringConverter))]
        [Preserve, ProtoMember(3)]
        public Guid Id { get; set; }

        [JsonPropertyName("model")]
        [Preserve, ProtoMember(4)]
        public CogniAIModel? Model { get; set; }

        [JsonPropertyName("messages")]
        [Preserve, ProtoMember(5)]
        public IEnumerable<ChatMessage>? Messages { get; set; }

        [JsonPropertyName("maxTokens")]
        [Preserve, ProtoMember(6)]
        public int MaxTokens { get; set; }

        [JsonPropertyName("temperature")]
        [Preserve, ProtoMember(7)]
        public float Temperature { get; set; }

        [JsonPropertyName("prompt")]
        [Preserve, ProtoMember(8)]
        public string Prompt { get; set; }

        [JsonPropertyName("title")]
        [Preserve, ProtoMember(9)]
        public CogniAITitle? Title { get; set; }

        [JsonIgnore]
        Common.Professor.ICogniAIModel? global::Common.Professor.ISocketChatRequest.Model
        {
            get
            {
                return Model;
            }
        }

        [JsonIgnore]
        IEnumerable<Common.Professor.IChatMessage>? global::Common.Professor.ISocketChatRequest.Messages
        { 
            get
            {
                return Messages;
            } 
        }

        [JsonIgnore]
        Common.Professor.ICogniAITitle? global::Common.Professor.ISocketChatRequest.Title
        {
            get
            {
                return Title;
            }
        }

        /// <summary>
        /// SocketId has no ProtoMember, so protobuf drops it, and no JsonPropertyName, so its JSON
        /// name comes from the serializer's options.
        /// </summary>
        public string? SocketId { get; set; }
    }
}
