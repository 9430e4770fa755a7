/*
 * One chat message, a role plus its text, serialized both as protobuf and as JSON under lowercase
 * property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using System.Text.Json.Serialization;
using RALROZA.Common;
using RALROZA.Common.Professor;

namespace RALROZA.Model.Professor;

[ProtoContract]
public class ChatMessage : IChatMessage
{
    [JsonPropertyName("role")]
    [ProtoMember(1)] public string Role { get; set; }
    [JsonPropertyName("content")]
    [ProtoMember(2)] public string Content { get; set; }
}
