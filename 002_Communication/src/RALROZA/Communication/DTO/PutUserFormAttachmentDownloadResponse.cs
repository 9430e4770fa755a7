/*
 * Protobuf response to an attachment download that carries status, session reference, protocol id,
 * a notification value and the attachments. The attachments travel as concrete
 * UserFormSubmissionAttachment items in _Attachments, behind the Attachments interface view.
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
    public class PutUserFormAttachmentDownloadResponse : IPutUserFormAttachmentDownloadResponse
    {
        public PutUserFormAttachmentDownloadResponse() { }
        public PutUserFormAttachmentDownloadResponse(StatusCode status, int protocolId, Guid sessionRef, long notification, IEnumerable<IUserFormSubmissionAttachment>? attachments)
        {
            this.Status = status;
            this.SessionRef = sessionRef;
            this.ProtocolId = protocolId;
            this.Notification = notification;
            this.Attachments = attachments;
        }
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public int ProtocolId { get; set; }
        [ProtoMember(4)]
        public long Notification { get; set; }
        [ProtoMember(5)]
        public List<UserFormSubmissionAttachment>? _Attachments { get; set; }
        /// <summary>
        /// Passing null stores an empty list, so the getter then returns an empty sequence rather
        /// than null. Items of other IUserFormSubmissionAttachment classes are dropped, and the
        /// input is copied, so later changes to it are not seen.
        /// </summary>
        public IEnumerable<IUserFormSubmissionAttachment>? Attachments { get =>  _Attachments?.OfType<IUserFormSubmissionAttachment>() ?? null; set => _Attachments = value == null ? new List<UserFormSubmissionAttachment>(): value.ToList().OfType<UserFormSubmissionAttachment>().ToList(); }
    }
}
