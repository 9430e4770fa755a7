using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using ProtoBuf;
using RALROZA.Common.Professor;
using RALROZA.Utility.JsonConverters;

namespace RALROZA.Model.Professor;

/// <summary>
/// The chat request as sent to the server; the concrete properties are what protobuf and JSON
/// serialize, and the explicit interface members expose them as their interface types.
/// </summary>
[ProtoContract]
public class ChatRequest : IChatRequest
{
    [JsonPropertyName("id"), JsonConverter(typeof(GuidToStringConverter))]
    [ProtoMember(1)] public Guid Id { get; set; }

    [JsonPropertyName("model")]
    [ProtoMember(2)] public CogniAIModel Model { get; set; }

    [JsonPropertyName("messages")]
    [ProtoMember(3)] public List<ChatMessage> Messages { get; set; } = new List<ChatMessage>();

    [JsonPropertyName("maxTokens")]
    [ProtoMember(4)] public int MaxTokens { get; set; }

    [JsonPropertyName("temperature")]
    [ProtoMember(5)] public float Temperature { get; set; }

    [JsonPropertyName("prompt")]
    [ProtoMember(6)] public string Prompt { get; set; }

    [JsonPropertyName("title")]
    [ProtoMember(7)] public CogniAITitle Title { get; set; }

    [JsonPropertyName("socketId")]
    [ProtoMember(8)] public string SocketId { get; set; }

    ICogniAIModel IChatRequest.Model => Model;
    IEnumerable<IChatMessage> IChatRequest.Messages => Messages;
    ICogniAITitle IChatRequest.Title => Title;
}
