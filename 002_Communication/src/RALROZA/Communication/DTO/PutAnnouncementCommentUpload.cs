/*
 * Protobuf request that posts a text comment on an announcement identified by a numeric id, within
 * a session.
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
    public class PutAnnouncementCommentUpload : IPutAnnouncementCommentUpload
    {
        /// <summary>
        /// Used for deserialization. Comment stays null until it is set, even though its type is
        /// non-nullable.
        /// </summary>
        public PutAnnouncementCommentUpload()
        {

        }
        /// <summary>
        /// The argument order differs from the field order: comment is passed before
        /// announcementId, yet AnnouncementId is field 3 and Comment is field 4.
        /// </summary>
        public PutAnnouncementCommentUpload(int protocol, Guid sessionRef, string comment, long announcementId)
        {
            this.ProtocolId = protocol;
            this.SessionRef = sessionRef;
            this.AnnouncementId = announcementId;
            this.Comment = comment;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public long AnnouncementId { get; set; }
        [ProtoMember(4)]
        public string Comment { get; set; }
    }
}
