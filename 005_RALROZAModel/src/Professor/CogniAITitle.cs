/*
 * A version id and title pair, serialized as protobuf and JSON. ChatRequest carries one as its
 * Title, and the version id stays a string.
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
public class CogniAITitle : ICogniAITitle
{
    [JsonPropertyName("versionId")]
    [ProtoMember(1)] public string VersionId { get; set; }
    [JsonPropertyName("title")]
    [ProtoMember(2)] public string Title { get; set; }
}
