/*
 * Protobuf response to a comment upload that returns status, session, protocol id, a notification
 * value and the stored comment. The comment travels as the concrete AnnouncementComment in
 * _Comment, and Comment is its interface view.
 */
using RALROZA.Common;
using Common.Announcement;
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
    public class PutAnnouncementCommentUploadResponse : IPutAnnouncementCommentUploadResponse
    {
        public PutAnnouncementCommentUploadResponse(StatusCode status, int protocolId, Guid sessionRef, long notification, IAnnouncementComment comment)
        {
            this.Status = status; 
            this.SessionRef = sessionRef; 
            this.ProtocolId = protocolId; 
            this.Notification = notification;
            this.Comment = comment;
        }
        public PutAnnouncementCommentUploadResponse()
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
        [ProtoMember(5)]
        public AnnouncementComment? _Comment { get; set; } = null;
        /// <summary>
        /// Setting null stores a new empty AnnouncementComment. An IAnnouncementComment of any
        /// other class yields null through the as cast, so _Comment ends up null.
        /// </summary>
        public IAnnouncementComment? Comment { get { return _Comment! as IAnnouncementComment ?? null; } set { this._Comment = value == null ? new AnnouncementComment() : value as AnnouncementComment; } }
    }
}
