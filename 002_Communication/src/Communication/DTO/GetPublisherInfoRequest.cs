/*
 * Request for one publisher's details, identified by a long PublisherId, alongside a protocol id
 * and a session Guid at protobuf-net tags 1 to 3.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetPublisherInfoRequest : IGetPublisherInfoRequest
    {
        #region Mandatory
        [ProtoMember(1)]
        public int ProtocolId { get; set; }

        [ProtoMember(2)]
        public Guid SessionRef { get; set; }

        [ProtoMember(3)]
        public long PublisherId { get; set; }
        #endregion

        public GetPublisherInfoRequest() { }

        /// <summary>
        /// The publisherId has no range check, so zero or negative values are sent unchanged.
        /// </summary>
        public GetPublisherInfoRequest(int protocolId, Guid sessionRef, long publisherId)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            PublisherId = publisherId;
        }
    }
}
