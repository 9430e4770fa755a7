/*
 * Protobuf response to an announcement rating that carries status, session reference, protocol id
 * and a notification value.
 */
using RALROZA.Common;
using Common.Communication;
using Common.Utility;
using RALROZA.Model;
using ProtoBuf;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PutAnnouncementRatingResponse : IPutAnnouncementRatingResponse
    {
        public PutAnnouncementRatingResponse(StatusCode status, int protocolId, Guid sessionRef, long notification)
        {
            this.Status = status; 
            this.SessionRef = sessionRef; 
            this.ProtocolId = protocolId; 
            this.Notification = notification;
        }
        /// <summary>
        /// Leaves SessionRef at Guid.Empty, ProtocolId at 0, Notification at 0 and Status at its
        /// enum default until they are assigned or deserialized.
        /// </summary>
        public PutAnnouncementRatingResponse()
        {
        }
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; } = Guid.Empty;
        [ProtoMember(3)]
        public int ProtocolId { get; set; } = 0;
        [ProtoMember(4)]
        public long Notification { get; set; }
    }
}
