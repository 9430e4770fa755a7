/*
 * Protobuf response that pairs a StatusCode with an optional raw byte payload in Response.
 */
using RALROZA.Common;
using Common.Communication;
using RALROZA.Common.Professor;
using Common.Utility;
using RALROZA.Model;
using RALROZA.Model.Professor;
using ProtoBuf;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PostChatResponse : IPostChatResponse
    {
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        /// <summary>
        /// Left null when no payload is supplied. The constructor stores the given array reference
        /// and does not copy it.
        /// </summary>
        [ProtoMember(2)]
        public byte[]? Response { get; set; } = null;
        public PostChatResponse() { }
        public PostChatResponse(StatusCode status, byte[]? response)
        {

            Status = status;
            Response = response;
        }
    }
}
