/*
 * Request message holding only a protocol id and a session Guid under protobuf-net tags 1 and 2,
 * and the message type alone says what is asked for.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetProcessingUserTitles : IGetProcessingUserTitles
    {
        /// <summary>
        /// Lets protobuf-net create an empty instance before it fills the members.
        /// </summary>
        public GetProcessingUserTitles() { }
        public GetProcessingUserTitles(int protocolId, Guid sessionRef)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
        }
        #region Mandatory
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        #endregion
    }
}
