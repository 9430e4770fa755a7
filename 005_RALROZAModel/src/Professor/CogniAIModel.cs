/*
 * Describes a selectable model for both protobuf and JSON, using camel-case JSON names.
 * ChatRequest carries one as its Model.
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
public class CogniAIModel : ICogniAIModel
{
    [JsonPropertyName("id")]
    [ProtoMember(1)] public string Id { get; set; }
    [JsonPropertyName("name")]
    [ProtoMember(2)] public string Name { get; set; }
    /// <summary>
    /// Both limits are plain ints stored as given; nothing here checks them against each other.
    /// </summary>
    [JsonPropertyName("maxLength")]
    [ProtoMember(3)] public int MaxLength { get; set; }
    [JsonPropertyName("tokenLimit")]
    [ProtoMember(4)] public int TokenLimit { get; set; }
}
