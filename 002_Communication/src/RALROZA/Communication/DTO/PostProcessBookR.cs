/*
 * Protobuf response to a process request. Status, field 1, is the only value it serializes and
 * carries back.
 */
using RALROZA.Common;
using Common.Communication;
using ProtoBuf;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PostProcessBookR : IPostProcessBookR
    {
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        public PostProcessBookR() { }
        public PostProcessBookR(StatusCode status, byte[]? response)
        {
            Status = status;
        }
    }
}
