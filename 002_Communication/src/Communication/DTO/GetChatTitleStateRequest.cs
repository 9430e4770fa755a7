/*
 * Request for a chat title's processing state, sent through protobuf-net with a protocol id, a
 * version Guid and a session Guid under field tags 1 to 3.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetChatTitleStateRequest : IGetChatTitleStateRequest
    {
        /// <summary>
        /// Empty so protobuf-net can create the object before it sets the tagged members.
        /// </summary>
        public GetChatTitleStateRequest() { }

        public GetChatTitleStateRequest(int protocolId, Guid versionRef, Guid sessionRef)
        {
            ProtocolId = protocolId;
            VersionRef = versionRef;
            SessionRef = sessionRef;
        }

        #region Mandatory
        /// <summary>
        /// Tag numbers, not property names or order, identify members on the wire, so changing one
        /// stops peers that use the old number from decoding the message.
        /// </summary>
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid VersionRef { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
        #endregion
    }
}
